// Stand-in for Unity's object model: Object with Unity's null rules, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour (life cycle, coroutines, Invoke) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool m_Destroyed;
        /// <summary>Unity's "fake null": destroyed, or a component made with new that no object holds.</summary>
        internal virtual bool IsGone => m_Destroyed;
        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsGone, bNull = b is null || b.IsGone;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.IsGone;
        public override bool Equals(object o) => o is Object other ? this == other : (o == null && IsGone);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// This returns only the name. Unity's ToString also adds the type in parentheses, as in
        /// Player (UnityEngine.GameObject).
        /// </summary>
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original is GameObject go) return (T)(Object)Engine.CloneObject(go, parent);
            if (original is Component c) return (T)(Object)Engine.CloneObject(c.gameObject, parent).GetComponent(c.GetType());
            // Anything else, including a ScriptableObject, throws here, while Unity can clone any
            // Object.
            throw new ArgumentException("Instantiate: unsupported object " + original);
        }

        public static void Destroy(Object obj) { if (!(obj is null)) Engine.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { if (!(obj is null)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? (obj as Component)?.gameObject;
            // This marks the root of obj's hierarchy, so calling it on a child keeps the child's
            // whole tree. Unity honours only root objects and components on them, and it ignores
            // such a call made for a child.
            if (go != null) go.transform.root.gameObject.m_DontDestroyOnLoad = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (typeof(T) == typeof(GameObject)) return (T)(Object)go;
                foreach (var c in go.m_Components)
                    if (c is T t && !(c is Behaviour b && !b.enabled)) return t;
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroyOnLoad;
        internal bool m_Loading;              // being built from JSON: no life cycle yet
        internal System.Text.Json.JsonElement m_Source; // the prefab this object was built from (roots only)
        internal bool m_HasSource;
        internal bool m_IsAsset;              // a prefab loaded by Resources, not in the scene
        internal readonly int m_Id;
        public Transform transform { get; private set; }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, false) { }
        internal GameObject(string name, bool rect, bool loading)
        {
            this.name = name;
            m_Loading = loading;
            m_Id = Engine.NextId();
            transform = rect ? new RectTransform() : new Transform();
            transform.Attach(this);
            m_Components.Add(transform);
            Engine.Register(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && !m_IsAsset && !m_Loading && m_ActiveSelf
            && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Engine.RefreshActive(this);
        }

        /// <summary>
        /// This is a plain string comparison, so an unknown tag just gives false here, while Unity
        /// reports an error for a tag not defined in its tag manager. FindWithTag below likewise
        /// returns null where Unity throws.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = Engine.CreateComponent(type);
            c.Attach(this);
            m_Components.Add(c);
            Engine.RefreshActive(this);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed);
        public T[] GetComponents<T>() => m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var go in transform.Subtree())
                if (includeInactive || go.activeInHierarchy) list.AddRange(go.GetComponents<T>());
            return list.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public static GameObject FindWithTag(string tag) => Engine.LiveObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        GameObject m_GameObject;
        internal override bool IsGone => m_Destroyed || m_GameObject is null;
        /// <summary>
        /// The component's name is copied once here, so renaming the GameObject later leaves it
        /// stale. In Unity a component's name always reads and writes its GameObject's name.
        /// </summary>
        internal void Attach(GameObject go) { m_GameObject = go; name = go.name; }
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public string tag => m_GameObject.tag;
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        internal Component ShallowCopy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (gameObject != null) Engine.RefreshActive(gameObject); }
        }
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        Vector3 m_LocalPosition, m_LocalEuler, m_LocalScale = Vector3.one;

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }
        public Transform root => m_Parent == null ? this : m_Parent.root;
        public Transform GetChild(int i) => m_Children[i];

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            m_Parent?.m_Children.Remove(this);
            m_Parent = p;
            p?.m_Children.Add(this);
            if (worldPositionStays) position = world;
            Engine.RefreshActive(gameObject);
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Vector3 localEulerAngles { get => m_LocalEuler; set => m_LocalEuler = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 position
        {
            get => Vector3.From(WorldMatrix.Translation);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        const float Deg = (float)(Math.PI / 180);
        internal N.Matrix4x4 LocalMatrix =>
            N.Matrix4x4.CreateScale(m_LocalScale.N)
            * N.Matrix4x4.CreateRotationZ(m_LocalEuler.z * Deg)
            * N.Matrix4x4.CreateRotationX(m_LocalEuler.x * Deg)
            * N.Matrix4x4.CreateRotationY(m_LocalEuler.y * Deg)
            * N.Matrix4x4.CreateTranslation(m_LocalPosition.N);
        internal N.Matrix4x4 WorldMatrix => m_Parent == null ? LocalMatrix : LocalMatrix * m_Parent.WorldMatrix;

        public Vector3 TransformPoint(Vector3 p) => Vector3.From(N.Vector3.Transform(p.N, WorldMatrix));
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            N.Matrix4x4.Invert(WorldMatrix, out var inv);
            return Vector3.From(N.Vector3.Transform(p.N, inv));
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.m_Children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return gameObject;
            foreach (var c in m_Children.ToList())
                foreach (var g in c.Subtree()) yield return g;
        }

        internal void CopyLocal(Transform from)
        {
            m_LocalPosition = from.m_LocalPosition; m_LocalEuler = from.m_LocalEuler; m_LocalScale = from.m_LocalScale;
        }
    }

    /// <summary>A rect centred on its position (pivot in the middle).</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
        public Vector2 offsetMax
        {
            get => new Vector2(localPosition.x + sizeDelta.x / 2, localPosition.y + sizeDelta.y / 2);
            set
            {
                var min = new Vector2(localPosition.x - sizeDelta.x / 2, localPosition.y - sizeDelta.y / 2);
                sizeDelta = value - min;
                localPosition = new Vector3((value.x + min.x) / 2, (value.y + min.y) / 2, localPosition.z);
            }
        }
    }

    public class ScriptableObject : Object { }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal object m_Wait;
        internal int m_ReadyFrame;
        internal double m_ReadyTime;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_EnableCalled, m_Started;
        internal List<Coroutine> m_Coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{gameObject?.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = this };
            c.m_Stack.Push(routine);
            m_Coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.m_Done = true; m_Coroutines.Remove(routine); } }
        public void StopAllCoroutines() { foreach (var c in m_Coroutines) c.m_Done = true; m_Coroutines.Clear(); }

        public void Invoke(string method, float time) => Engine.AddInvoke(this, method, time, -1);
        public void InvokeRepeating(string method, float time, float repeatRate) => Engine.AddInvoke(this, method, time, repeatRate);
        public void CancelInvoke(string method) => Engine.CancelInvoke(this, method);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
    }
}
