// Stand-in for the Heat UI kit (Michsky.UI.Heat): only the members that the scripts and the start call; nothing is drawn.
using UnityEngine;

namespace Michsky.UI.Heat
{
    public class ButtonManager : Component
    {
        public string buttonText;
        public void UpdateUI() { }
        public void UpdateState() { }
    }

    public class PanelButton : Component
    {
        public string buttonText;
        public bool interactable = true;
        public void IsInteractable(bool value) => interactable = value;
        public void UpdateUI() { }
    }

    public class BoxButtonManager : Component
    {
        public Sprite buttonBackground;
        public void UpdateUI() { }
    }

    // The popup: here it writes its text to the console.
    public class QuestItem : Component
    {
        public string questText;
        public void AnimateQuest() => Debug.Log(questText);
    }
}
