// Stand-in for the Unity engine: objects, components and the scene hierarchy, with only the members
// that the scripts, the framework, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    /// <summary>
    /// 全オブジェクトの基底
    /// </summary>
    public class Object {

        public string name { get; set; }

        public static void Destroy(Object obj) {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// t 秒後のフレームの終わりに破棄する
        /// </summary>
        public static void Destroy(Object obj, float t) {
            // Only GameObjects are destroyed here; Unity also removes a Component passed in, which
            // this ignores.
            GameObject go = obj as GameObject;
            if (go != null) {
                PlayerLoop.destroys.Add(new KeyValuePair<GameObject, float>(go, Time.time + t));
            }
        }

        /// <summary>
        /// プレハブを複製して parent の下に置く
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent) {
            // Copies only component types and the child tree; Unity also copies field values, so
            // settings made on a registered prefab do not reach the clone.
            GameObject clone = new GameObject(original.name, original.components.Select(c => c.GetType()).ToArray());
            foreach (Transform child in original.transform.children) {
                Instantiate(child.gameObject, clone.transform);
            }
            clone.transform.parent = parent;
            return clone;
        }
    }

    /// <summary>
    /// シーン上のオブジェクト
    /// </summary>
    public class GameObject : Object {

        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject gameObject {
            get { return this; }
        }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            this.transform = (Transform)this.Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) {
                this.AddComponent(type);
            }
            PlayerLoop.objects.Add(this);
        }

        public T GetComponent<T>() {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component {
            return (T)this.AddComponent(typeof(T));
        }

        /// <summary>
        /// コンポーネントを追加して Awake を呼ぶ
        /// </summary>
        public Component AddComponent(Type type) {
            Component component = this.Add(type);
            PlayerLoop.Call(component, "Awake");
            return component;
        }

        private Component Add(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            this.components.Add(component);
            return component;
        }

        /// <summary>
        /// 自身と子孫のコンポーネント（自身が先）
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            List<T> found = new List<T>(this.components.OfType<T>());
            foreach (Transform child in this.transform.children) {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        /// <summary>
        /// 各コンポーネントの methodName を名前で呼ぶ
        /// </summary>
        public void SendMessage(string methodName, object value) {
            foreach (Component component in this.components.ToArray()) {
                PlayerLoop.Call(component, methodName, value);
            }
        }

        /// <summary>
        /// 実行中のシーンから名前で探す
        /// </summary>
        public static GameObject Find(string name) {
            return PlayerLoop.objects.FirstOrDefault(o => o.name == name);
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }

        public Transform transform {
            get { return this.gameObject.transform; }
        }

        public T GetComponent<T>() {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {

        internal bool started;

        /// <summary>
        /// コルーチンをその場で最後まで回す
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            // Runs every step at once, so a yield waits for nothing; Unity spreads the steps over
            // frames.
            while (routine.MoveNext()) {
            }
        }
    }

    public class Transform : Component {

        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        public Transform parent {
            get { return this.parentTransform; }
            set {
                if (this.parentTransform != null) {
                    this.parentTransform.children.Remove(this);
                }
                this.parentTransform = value;
                if (value != null) {
                    value.children.Add(this);
                }
            }
        }

        public void Rotate(Vector3 axis, float angle) {
            this.eulerAngles = this.eulerAngles + axis * angle;
        }

        /// <summary>
        /// 名前で直下の子を探す
        /// </summary>
        public Transform FindChild(string name) {
            return this.children.FirstOrDefault(c => c.gameObject.name == name);
        }
    }

    public class RectTransform : Transform {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// エンジンの毎フレームの処理
    /// </summary>
    public static class PlayerLoop {

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();

        /// <summary>
        /// 1フレーム進める: 新しい Start、全 Update、期限の来た破棄
        /// </summary>
        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            // Start is called even on disabled behaviours; Unity calls Start only once a script is
            // enabled.
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started)) {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && objects.Contains(b.gameObject))) {
                Call(behaviour, "Update");
            }
            foreach (KeyValuePair<GameObject, float> due in destroys.Where(d => d.Value <= Time.time).ToArray()) {
                destroys.Remove(due);
                due.Key.transform.parent = null;
                Remove(due.Key);
            }
        }

        /// <summary>
        /// 実行中のシーンを空にする
        /// </summary>
        public static void Clear() {
            objects.Clear();
            destroys.Clear();
        }

        /// <summary>
        /// オブジェクトと子孫をシーンから外す
        /// </summary>
        internal static void Remove(GameObject go) {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) {
                objects.Remove(t.gameObject);
            }
        }

        /// <summary>
        /// Unity と同じく名前でメソッドを呼ぶ
        /// </summary>
        internal static void Call(Component component, string methodName, params object[] args) {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && method.GetParameters().Length == args.Length) {
                method.Invoke(component, args);
            }
        }
    }
}
