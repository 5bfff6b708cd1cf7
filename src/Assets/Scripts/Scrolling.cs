/*
 * Moves target down from its starting local position in proportion to a Scrollbar value, and lets
 * the mouse wheel drive that value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrolling : MonoBehaviour
{
    Vector3 startPosition;
    public int down = 1000;
    public GameObject target;
    public Scrollbar bar;
    void Awake()
    {
        startPosition = target.transform.localPosition;

    }
    private void Update()
    {
        if(Input.mouseScrollDelta.y > 0f || Input.mouseScrollDelta.y < 0f)
        {
            // One wheel step up (y of 1) lowers the value by 0.01, and the value stays clamped
            // between 0 and 1.
            Scroll(-Input.mouseScrollDelta.y / 100);
        }
    }

    public void Scroll()
    {
        // A value of 0.5 with down at 1000 places target 500 units below its start.
        target.transform.localPosition = startPosition + new Vector3(0,-bar.value * down,0);
    }
    public void Scroll(float value)
    {
        bar.value = Mathf.Clamp(bar.value + value, 0, 1);
    }
}
