// Stand-in for Unity's UI (UnityEngine.UI): only the members that src/ calls. Nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        float fill = 1f;

        /// <summary>
        /// Kept between 0 and 1, as the engine does.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Component
    {
        public string text { get; set; } = "";
    }
}
