// Stand-in for UnityEngine.UI (Selectable, Button): only the members this project calls.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        private Image _image;

        /// The button's own Image; one is added if the object has none.
        public Image image
        {
            get
            {
                if (_image == null)
                {
                    _image = GetComponent<Image>();
                }
                if (_image == null)
                {
                    _image = gameObject.AddComponent<Image>();
                }
                return _image;
            }
            set { _image = value; }
        }
    }

    public class Button : Selectable
    {
        public override string Describe()
        {
            return interactable ? "interactable" : "not interactable";
        }
    }
}
