// Stand-in for UnityEngine.UI (Image): only the members this project calls.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            if (sprite != null && rectTransform != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }

        public override string Describe()
        {
            return "sprite=" + (sprite != null ? sprite.name : "") + Alpha();
        }
    }
}
