/*
 * Logs "CALLED" whenever DebugMessage is invoked, and keeps its object alive across scene loads.
 */
using UnityEngine;

public class DebugThing : MonoBehaviour
{
    public void DebugMessage()
    {
        Debug.Log("CALLED");
    }

    private void Start()
    {
        DontDestroyOnLoad(this);
    }
}
