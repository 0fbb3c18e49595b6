// Stand-in for the Unity engine: its UI, event and input types, with only the members that the
// scripts, the framework, the example and the tests call.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {

    public delegate void UnityAction();

    public class UnityEvent {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) {
            this.listeners.Add(call);
        }

        public void RemoveAllListeners() {
            this.listeners.Clear();
        }

        public void Invoke() {
            foreach (UnityAction call in this.listeners.ToArray()) {
                call();
            }
        }

        /// <summary>
        /// シーンファイルに書かれたリスナーの数（シーンファイルが無いので 0）
        /// </summary>
        public int GetPersistentEventCount() {
            return 0;
        }
    }
}

namespace UnityEngine.EventSystems {

    public class PointerEventData {
    }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = string.Empty;
    }

    public class Image : Behaviour {
        public Sprite sprite;
    }

    public class Button : Behaviour, IPointerClickHandler {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        /// <summary>
        /// 有効で押せるときだけ onClick を呼ぶ
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) {
            if (this.enabled && this.interactable) {
                this.onClick.Invoke();
            }
        }
    }
}
