// Stand-in for TextMeshPro (TMPro): text components holding their text; nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    public class TMP_InputField : Component
    {
        /// <summary>
        /// Setting text raises no events here, unlike TextMeshPro's onValueChanged.
        /// </summary>
        public string text = "";
    }
}
