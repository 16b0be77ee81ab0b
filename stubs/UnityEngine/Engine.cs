// A stand-in for the Unity engine, not Unity: the frame loop and the scenes, run by the host (the
// example program or a test) in place of the Unity player.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in: it registers the scenes that the game loads by name, runs
    /// frames and reads the quit flag. The world is static, so one host runs at a time.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> m_Objects = new List<GameObject>();
        internal static readonly List<Object> m_ToDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour Target, string Method, float Due)> m_Invokes = new List<(MonoBehaviour, string, float)>();
        internal static string m_SceneToLoad;
        internal static int m_Frame;
        private static readonly Dictionary<string, Action> m_Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> m_Messages = new Dictionary<(Type, string), MethodInfo>();

        public static string ActiveScene { get; private set; }

        /// <summary>
        /// Raised by Application.Quit; the host stops when it reads it.
        /// </summary>
        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string _Name, Action _Build)
        {
            m_Scenes[_Name] = _Build;
        }

        /// <summary>
        /// Empties the world, its queues and the input, so that a test starts from nothing.
        /// </summary>
        public static void Reset()
        {
            Clear();
            m_ToDestroy.Clear();
            m_SceneToLoad = null;
            ActiveScene = null;
            QuitRequested = false;
            Input.Clear();
            EventSystem.current.pointerOverUI = false;
        }

        /// <summary>
        /// One frame: Awake then Start of new scripts, one fixed step, agents, triggers, Update, due
        /// Invokes, LateUpdate, then pending Destroys, a pending scene load, and the input is cleared.
        /// </summary>
        public static void Frame()
        {
            ++m_Frame;
            List<MonoBehaviour> scripts = Live<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.m_Awoken && IsLive(script))
                {
                    script.m_Awoken = true;
                    Send(script, "Awake");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.m_Awoken && !script.m_Started && IsLive(script))
                {
                    script.m_Started = true;
                    Send(script, "Start");
                }
            }
            Broadcast("FixedUpdate");
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
            {
                agent.Move(Time.deltaTime);
            }
            Physics.SendTriggers();
            Broadcast("Update");
            Predicate<(MonoBehaviour, string, float Due)> isDue = i => i.Due <= Time.time + 0.001f;
            List<(MonoBehaviour Target, string Method, float Due)> due = m_Invokes.FindAll(isDue);
            m_Invokes.RemoveAll(isDue);
            foreach ((MonoBehaviour target, string method, float _) in due)
            {
                if (target != null)
                {
                    Send(target, method);
                }
            }
            Broadcast("LateUpdate");
            foreach (Object dead in m_ToDestroy)
            {
                Kill(dead);
            }
            m_ToDestroy.Clear();
            m_Invokes.RemoveAll(i => i.Target == null);
            LoadPendingScene();
            Input.Clear();
        }

        internal static List<T> Live<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject gameObject in m_Objects)
            {
                if (gameObject.activeSelf)
                {
                    foreach (Component component in gameObject.m_Components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found;
        }

        internal static void SendToObject(GameObject _Object, string _Message, object _Argument)
        {
            foreach (Component component in _Object.m_Components.ToArray())
            {
                if (component is MonoBehaviour script && script.m_Started)
                {
                    Send(script, _Message, _Argument);
                }
            }
        }

        /// <summary>
        /// The fields that a script or component declares, its own and its bases', but not the
        /// stand-in's Component and MonoBehaviour.
        /// </summary>
        internal static IEnumerable<FieldInfo> Fields(Type _Type)
        {
            for (Type type = _Type; type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return field;
                }
            }
        }

        internal static bool IsList(Type _Type)
        {
            return _Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsLive(Component _Component)
        {
            return !_Component.m_Destroyed && _Component.gameObject.activeSelf;
        }

        private static void Broadcast(string _Message)
        {
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                if (script.m_Started && IsLive(script))
                {
                    Send(script, _Message);
                }
            }
        }

        /// <summary>
        /// Messages are found by name, private ones too, as Unity finds them.
        /// </summary>
        private static void Send(MonoBehaviour _Target, string _Message, params object[] _Arguments)
        {
            (Type, string) key = (_Target.GetType(), _Message);
            if (!m_Messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type type = _Target.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    method = Array.Find(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        m => m.Name == _Message && m.GetParameters().Length == _Arguments.Length);
                }
                m_Messages[key] = method;
            }
            method?.Invoke(_Target, BindingFlags.DoNotWrapExceptions, null, _Arguments, null);
        }

        private static void Kill(Object _Object)
        {
            _Object.m_Destroyed = true;
            if (_Object is GameObject gameObject)
            {
                gameObject.m_Components.ForEach(c => c.m_Destroyed = true);
                m_Objects.Remove(gameObject);
            }
            else if (_Object is Component component)
            {
                component.gameObject.m_Components.Remove(component);
            }
        }

        private static void Clear()
        {
            foreach (GameObject gameObject in m_Objects.ToArray())
            {
                Kill(gameObject);
            }
            m_Invokes.Clear();
            Physics.m_Overlaps.Clear();
        }

        private static void LoadPendingScene()
        {
            string scene = m_SceneToLoad;
            m_SceneToLoad = null;
            if (scene == null)
            {
                return;
            }
            if (!m_Scenes.TryGetValue(scene, out Action build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded: the host registered no such scene.");
                return;
            }
            Clear();
            ActiveScene = scene;
            build();
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return fixedDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        internal static float time
        {
            get { return Engine.m_Frame * deltaTime; }
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(string _Name)
        {
            SceneManagement.SceneManager.LoadScene(_Name, SceneManagement.LoadSceneMode.Single);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame every object is destroyed and the host's builder for the name
        /// makes the scene.
        /// </summary>
        public static void LoadScene(string _Name, LoadSceneMode _Mode)
        {
            Engine.m_SceneToLoad = _Name;
        }
    }
}
