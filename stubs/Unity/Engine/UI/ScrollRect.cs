// Stand-in for UnityEngine.UI (ScrollRect): the project only holds one in a field.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
    }
}
