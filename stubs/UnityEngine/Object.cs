// A stand-in for the Unity engine, not Unity: objects, components and scripts, written from the calls
// that the game makes.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;

        public string name { get; set; }

        /// <summary>
        /// Takes effect at the end of the frame; a destroyed object then equals null.
        /// </summary>
        public static void Destroy(Object _Object)
        {
            if (!ReferenceEquals(_Object, null))
            {
                Engine.m_ToDestroy.Add(_Object);
            }
        }

        /// <summary>
        /// An active copy at the position, facing +z, with copies of the original's components; it
        /// starts on the next frame.
        /// </summary>
        public static GameObject Instantiate(GameObject _Original, Vector3 _Position, Quaternion _Rotation)
        {
            // The rotation argument is ignored and the copy is always active, whereas Unity
            // applies the rotation and gives an inactive original an inactive copy.
            GameObject copy = new GameObject(_Original.name + "(Clone)");
            copy.transform.position = _Position;
            foreach (Component component in _Original.m_Components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component newComponent = copy.AddComponent(component.GetType());
                // Every field is copied, private and non-serialized ones too, whereas Unity copies
                // only serialized fields.
                foreach (FieldInfo field in Engine.Fields(component.GetType()))
                {
                    object value = field.GetValue(component);
                    if (Engine.IsList(field.FieldType) && value != null)
                    {
                        // Lists become new lists of the same elements and other fields keep the
                        // same reference, so a field naming one of the original's own components
                        // still names it; Unity points such references at the copy.
                        value = Activator.CreateInstance(field.FieldType, value);
                    }
                    field.SetValue(newComponent, value);
                }
            }
            return copy;
        }

        public static bool operator ==(Object _Left, Object _Right)
        {
            if (ReferenceEquals(_Left, _Right))
            {
                return true;
            }
            if (ReferenceEquals(_Right, null))
            {
                return _Left.m_Destroyed;
            }
            if (ReferenceEquals(_Left, null))
            {
                return _Right.m_Destroyed;
            }
            return false;
        }

        public static bool operator !=(Object _Left, Object _Right)
        {
            return !(_Left == _Right);
        }

        public override bool Equals(object _Other)
        {
            return ReferenceEquals(this, _Other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();

        public GameObject(string _Name)
        {
            name = _Name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Engine.m_Objects.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; }

        public void SetActive(bool _Value)
        {
            // Only the flag changes; Unity also calls OnEnable or OnDisable on the object's
            // scripts.
            activeSelf = _Value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Every null List field that Unity serializes gets an empty list; Awake comes on the next
        /// frame, so the host sets fields first.
        /// </summary>
        internal Component AddComponent(Type _Type)
        {
            // Unity runs Awake inside AddComponent when the object is active.
            Component component = (Component)Activator.CreateInstance(_Type, true);
            component.gameObject = this;
            foreach (FieldInfo field in Engine.Fields(_Type))
            {
                bool serialized = (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute));
                if (serialized && Engine.IsList(field.FieldType) && field.GetValue(component) == null)
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
            m_Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>
        /// Calls the named method once that much frame time has passed, unless the object is
        /// destroyed first.
        /// </summary>
        public void Invoke(string _MethodName, float _Time)
        {
            Engine.m_Invokes.Add((this, _MethodName, Time.time + _Time));
        }
    }

    /// <summary>
    /// Keeps unit forward and up vectors; Rotate takes its axis in the object's own frame.
    /// </summary>
    public class Transform : Component
    {
        private static readonly Vector3 m_WorldUp = new Vector3(0, 1, 0);
        private Vector3 m_Forward = new Vector3(0, 0, 1);
        private Vector3 m_Up = m_WorldUp;

        public Vector3 position { get; set; }

        public Vector3 forward
        {
            get { return m_Forward; }
            set { Face(value); }
        }

        public Vector3 up
        {
            get { return m_Up; }
        }

        public void Rotate(Vector3 _Axis, float _Angle)
        {
            Vector3 right = Vector3.Cross(m_Up, m_Forward);
            Vector3 axis = (right * _Axis.x + m_Up * _Axis.y + m_Forward * _Axis.z).normalized;
            m_Forward = Turn(m_Forward, axis, _Angle).normalized;
            m_Up = Turn(m_Up, axis, _Angle).normalized;
        }

        public void LookAt(Vector3 _Point)
        {
            Face(_Point - position);
        }

        private void Face(Vector3 _Direction)
        {
            if (_Direction.magnitude < 1e-6f)
            {
                return;
            }
            m_Forward = _Direction.normalized;
            m_Up = Vector3.Cross(m_Forward, Vector3.Cross(m_WorldUp, m_Forward)).normalized;
        }

        // Rodrigues' rotation: a positive angle about up turns +z toward +x.
        private static Vector3 Turn(Vector3 _Vector, Vector3 _Axis, float _Angle)
        {
            float cos = Mathf.Cos(_Angle * Mathf.Deg2Rad);
            float sin = Mathf.Sin(_Angle * Mathf.Deg2Rad);
            return _Vector * cos + Vector3.Cross(_Axis, _Vector) * sin + _Axis * (Vector3.Dot(_Axis, _Vector) * (1 - cos));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
