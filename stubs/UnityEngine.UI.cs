// Stand-in for Unity's UI (UnityEngine.UI) and its events: a Button and its onClick.
namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private UnityAction calls;

        public void AddListener(UnityAction call) {
            calls += call;
        }

        public void Invoke() {
            if (calls != null) { calls(); }
        }
    }
}

namespace UnityEngine.UI {
    public class Button : MonoBehaviour {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent { }
    }
}
