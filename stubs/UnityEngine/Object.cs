// Stand-in for the Unity engine: Object, GameObject, Component, Transform, RectTransform, Behaviour, MonoBehaviour and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string objectName = string.Empty;
        internal bool destroyed;

        /// <summary>
        /// The object's name.
        /// </summary>
        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// False once destroyed (GameObject and Component add their owner's state).
        /// </summary>
        internal virtual bool Alive
        {
            get { return !destroyed; }
        }

        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null) && exists.Alive;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return this ? name + " (" + GetType().FullName + ")" : "null";
        }

        /// <summary>
        /// Destroys a GameObject or Component at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                EngineHost.toDestroy.Add(obj);
            }
        }

        /// <summary>
        /// Keeps the object's root when scenes are loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        /// <summary>
        /// Copies a GameObject's hierarchy (or a Component's, returning the copied component) and wakes
        /// it; references inside the hierarchy point to the copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (!source)
            {
                return original ? (T)original.MemberwiseClone() : null;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                Remap(c, map);
            }
            if (copy.activeSelf)
            {
                EngineHost.Activate(copy);
            }
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name);
            go.activeSelfFlag = source.activeSelf;
            map[source] = go;
            go.components.Clear();
            foreach (Component c in source.components)
            {
                Component clone = (Component)c.MemberwiseClone();
                clone.go = go;
                clone.destroyed = false;
                if (clone is Transform t)
                {
                    t.parentT = parent;
                    t.children = new List<Transform>();
                    parent?.children.Add(t);
                    go.transformT = t;
                }
                if (clone is Behaviour b)
                {
                    b.ResetState();
                    EngineHost.behaviours.Add(b);
                }
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && f.FieldType.IsGenericType)
                    {
                        IList copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list)
                        {
                            copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        }
                        f.SetValue(c, copy);
                    }
                    else if (value is Events.UnityEventBase ev)
                    {
                        f.SetValue(c, ev.Copy());
                    }
                }
            }
        }

        /// <summary>
        /// Every object of type T on an active GameObject.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.activeInHierarchy)
                {
                    if (go is T g)
                    {
                        found.Add(g);
                    }
                    found.AddRange(go.components.OfType<T>());
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// An entity in the scene: a name, an active flag, a Transform and components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform transformT;
        internal bool activeSelfFlag = true;
        internal bool dontDestroy;

        /// <summary>
        /// Creates an active root object in the current scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transformT = new Transform();
            transformT.go = this;
            components.Add(transformT);
            EngineHost.objects.Add(this);
        }

        /// <summary>
        /// The object's Transform (a RectTransform once one was added).
        /// </summary>
        public Transform transform
        {
            get { return transformT; }
        }

        /// <summary>
        /// This object itself.
        /// </summary>
        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// The object's own active flag.
        /// </summary>
        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        /// <summary>
        /// Active itself and every parent active.
        /// </summary>
        public bool activeInHierarchy
        {
            get { return activeSelfFlag && !destroyed && (transformT.parentT == null || transformT.parentT.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activates or deactivates the object, running OnEnable or OnDisable in its hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed)
            {
                return;
            }
            bool before = activeInHierarchy;
            activeSelfFlag = value;
            if (before != activeInHierarchy)
            {
                if (value)
                {
                    EngineHost.Activate(this);
                }
                else
                {
                    EngineHost.Deactivate(this);
                }
            }
        }

        /// <summary>
        /// Adds a component of type T (and those it requires).
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds a component of the given type (and those it requires); an active object wakes it at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return componentType.IsInstanceOfType(transformT) ? transformT : transformT.ReplaceWith((Transform)Activator.CreateInstance(componentType));
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                EngineHost.behaviours.Add(b);
                if (activeInHierarchy)
                {
                    EngineHost.Wake(b);
                }
            }
            return c;
        }

        /// <summary>
        /// The first component of type T (a class or an interface), or null.
        /// </summary>
        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// The first component of the given type, or null.
        /// </summary>
        internal Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// All components of type T on this object.
        /// </summary>
        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// The first T on this object or its descendants, depth first, on active objects unless
        /// includeInactive.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            // The object itself is searched whether or not it is active.
            T own = components.OfType<T>().FirstOrDefault();
            return own != null ? own : GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        /// <summary>
        /// Every T on this object and its descendants, depth first, on active objects unless
        /// includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (includeInactive || go.activeInHierarchy)
            {
                found.AddRange(go.components.OfType<T>());
            }
            foreach (Transform child in go.transformT.children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        /// <summary>
        /// The first T on this object or its ancestors that are active.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transformT; t != null; t = t.parentT)
            {
                if (t.gameObject.activeInHierarchy)
                {
                    T found = t.gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// The first active object with the given name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return EngineHost.objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
        }
    }

    /// <summary>
    /// Something attached to a GameObject.
    /// </summary>
    public class Component : Object
    {
        internal GameObject go;

        internal override bool Alive
        {
            get { return !destroyed && go != null && !go.destroyed; }
        }

        /// <summary>
        /// The GameObject this component is attached to.
        /// </summary>
        public GameObject gameObject
        {
            get { return go; }
        }

        /// <summary>
        /// The GameObject's Transform.
        /// </summary>
        public Transform transform
        {
            get { return go.transform; }
        }

        /// <summary>
        /// The GameObject's name.
        /// </summary>
        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return go.GetComponentInParent<T>();
        }
    }

    /// <summary>
    /// Position, rotation and scale of an object, and its place in the hierarchy.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        /// <summary>
        /// Position relative to the parent.
        /// </summary>
        public Vector3 localPosition { get; set; }

        /// <summary>
        /// Rotation relative to the parent.
        /// </summary>
        internal Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// Scale relative to the parent.
        /// </summary>
        public Vector3 localScale { get; set; } = Vector3.one;

        private Vector3 WorldScale
        {
            get { return parentT == null ? localScale : Vector3.Scale(parentT.WorldScale, localScale); }
        }

        /// <summary>
        /// Position in world space.
        /// </summary>
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.WorldScale, localPosition); }
            set { localPosition = parentT == null ? value : Vector3.Unscale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.WorldScale); }
        }

        /// <summary>
        /// Rotation in world space.
        /// </summary>
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        /// <summary>
        /// The parent, or null for a root; setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }

        /// <summary>
        /// The topmost ancestor (this for a root).
        /// </summary>
        internal Transform root
        {
            get { return parentT == null ? this : parentT.root; }
        }

        /// <summary>
        /// Number of children.
        /// </summary>
        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// Moves this under p (null: to the root), last among its siblings; worldPositionStays keeps
        /// the world position, rotation and scale.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = WorldScale;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p == null ? scale : Vector3.Unscale(scale, p.WorldScale);
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                if (wasActive)
                {
                    EngineHost.Deactivate(gameObject);
                }
                else
                {
                    EngineHost.Activate(gameObject);
                }
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The child of that name (inactive ones too), or a path such as "a/b"; null when missing.
        /// </summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        private List<Transform> Siblings
        {
            get { return parentT != null ? parentT.children : EngineHost.objects.Where(o => o.transformT.parentT == null).Select(o => o.transformT).ToList(); }
        }

        public int GetSiblingIndex()
        {
            return Siblings.IndexOf(this);
        }

        /// <summary>
        /// Moves this to the given place among its siblings (roots keep their order).
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentT != null)
            {
                List<Transform> siblings = parentT.children;
                siblings.Remove(this);
                siblings.Insert(Math.Max(0, Math.Min(index, siblings.Count)), this);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        /// <summary>
        /// Puts t in this Transform's place (same parent, children, pose and slot among components).
        /// </summary>
        internal Transform ReplaceWith(Transform t)
        {
            t.go = go;
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
            t.parentT = parentT;
            t.children = children;
            if (parentT != null)
            {
                parentT.children[parentT.children.IndexOf(this)] = t;
            }
            foreach (Transform c in children)
            {
                c.parentT = t;
            }
            go.components[go.components.IndexOf(this)] = t;
            go.transformT = t;
            destroyed = true;
            return t;
        }
    }

    /// <summary>
    /// The Transform of a UI element: a rectangle sized by sizeDelta and the anchors.
    /// </summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// An axis of the rectangle.
        /// </summary>
        public enum Axis
        {
            Horizontal,
            Vertical,
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        private Vector2 ParentSize
        {
            get { return parent is RectTransform p ? p.rect.size : Vector2.zero; }
        }

        /// <summary>
        /// The rectangle around the centre: sizeDelta plus the anchors' share of the parent.
        /// </summary>
        public Rect rect
        {
            get
            {
                Vector2 size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize);
                return new Rect(-size.x / 2, -size.y / 2, size.x, size.y);
            }
        }

        /// <summary>
        /// Sets the width or height, keeping the anchors.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 d = sizeDelta;
            Vector2 share = Vector2.Scale(anchorMax - anchorMin, ParentSize);
            if (axis == Axis.Horizontal)
            {
                d.x = size - share.x;
            }
            else
            {
                d.y = size - share.y;
            }
            sizeDelta = d;
        }
    }

    /// <summary>
    /// Screen and rectangle conversions, as plain 2-D arithmetic (screen units equal world units).
    /// </summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }

    /// <summary>
    /// A component that can be enabled and disabled; the engine runs its lifecycle methods.
    /// </summary>
    public class Behaviour : Component
    {
        private bool enabledFlag = true;
        internal bool awoken;
        internal bool started;
        internal bool onEnabled;

        /// <summary>
        /// Enabling runs OnEnable and disabling OnDisable while the object is active.
        /// </summary>
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value)
                {
                    return;
                }
                enabledFlag = value;
                if (awoken && Alive && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        EngineHost.Enable(this);
                    }
                    else
                    {
                        EngineHost.Disable(this);
                    }
                }
            }
        }

        /// <summary>
        /// Enabled and on an active object.
        /// </summary>
        public bool isActiveAndEnabled
        {
            get { return enabledFlag && Alive && gameObject.activeInHierarchy; }
        }

        internal virtual void ResetState()
        {
            awoken = false;
            started = false;
            onEnabled = false;
        }
    }

    /// <summary>
    /// Base of the scripts: lifecycle methods found by name, and coroutines.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ResetState()
        {
            base.ResetState();
            coroutines = new List<Coroutine>();
        }

        /// <summary>
        /// Runs routine to its first yield now and resumes it from the frame loop; on an inactive
        /// object it logs an error and returns null.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            coroutines.Add(c);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                c.Stop();
            }
        }

        /// <summary>
        /// Writes message as a line, as Debug.Log does.
        /// </summary>
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Adds the given component first when this one is added.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    /// <summary>
    /// Marks a private field as scene data (Unity does not restrict where it is put).
    /// </summary>
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// Editor tooltip of a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    /// <summary>
    /// Editor range of a numeric field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>
    /// Editor menu entry of a component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
