// Stand-in for UnityEngine.UI (Graphic, MaskableGraphic): only the members this project calls.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        /// <summary>" alpha=a" for the screen dump when the graphic is see-through, else "".</summary>
        protected string Alpha()
        {
            return color.a < 1 ? " alpha=" + color.a.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "";
        }
    }

    public class MaskableGraphic : Graphic
    {
    }
}
