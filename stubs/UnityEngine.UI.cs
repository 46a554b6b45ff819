// Stand-in for Unity's UI (UnityEngine.UI): a Button.
namespace UnityEngine.UI {
    public class Button : MonoBehaviour { }
}
