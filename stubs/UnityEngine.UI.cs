// Stand-in for Unity's UI package: the label text and the toggle state, nothing drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn = true;
    }
}
