// A stand-in for the Unity engine, not Unity: the log, input given by the host, sound with no
// device, resources read from a folder, and the UI parts that the game reads, with no rendering.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The engine's log: a line to standard error, apart from the screen. Nothing is drawn.
    /// </summary>
    public static class Debug
    {
        public static void Log(object _Message)
        {
            Console.Error.WriteLine(_Message);
        }

        public static void LogError(object _Message)
        {
            Console.Error.WriteLine("Error: " + _Message);
        }

        public static void DrawRay(Vector3 _Start, Vector3 _Direction, Color _Color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 _Center, float _Radius)
        {
        }

        public static void DrawLine(Vector3 _From, Vector3 _To)
        {
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// The host sets the mouse and presses "Fire1", "Fire2" or a KeyCode's name for the next frame.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<string> m_Pressed = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static void Press(string _Name)
        {
            m_Pressed.Add(_Name);
        }

        public static bool GetButtonDown(string _Name)
        {
            return m_Pressed.Contains(_Name);
        }

        public static bool GetKeyDown(KeyCode _Key)
        {
            return m_Pressed.Contains(_Key.ToString());
        }

        public static bool GetMouseButtonDown(int _Button)
        {
            return m_Pressed.Contains("Fire" + (_Button + 1));
        }

        internal static void Clear()
        {
            m_Pressed.Clear();
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// There is no sound device: Play only marks the source playing.
    /// </summary>
    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public static void PlayClipAtPoint(AudioClip _Clip, Vector3 _Position)
        {
        }
    }

    public static class Resources
    {
        /// <summary>
        /// A new asset named _Path when a file Resources/_Path.* exists in the current directory,
        /// else null.
        /// </summary>
        public static T Load<T>(string _Path) where T : Object
        {
            string folder = Path.Combine("Resources", Path.GetDirectoryName(_Path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(_Path) + ".*").Length == 0)
            {
                return null;
            }
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = _Path;
            return asset;
        }

        public static void UnloadAsset(Object _Asset)
        {
            _Asset.m_Destroyed = true;
        }
    }

    public class LineRenderer : Component
    {
        private List<Vector3> m_Positions = new List<Vector3>();

        public int positionCount
        {
            get { return m_Positions.Count; }
            set
            {
                m_Positions.RemoveRange(Math.Min(value, m_Positions.Count), Math.Max(m_Positions.Count - value, 0));
                m_Positions.AddRange(new Vector3[Math.Max(value - m_Positions.Count, 0)]);
            }
        }

        public void SetPosition(int _Index, Vector3 _Position)
        {
            m_Positions[_Index] = _Position;
        }
    }
}

namespace UnityEngine.UI
{
    public class Toggle : Component
    {
        public bool isOn { get; set; }
    }

    public class Text : Component
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>
        /// Set by the host: whether the pointer is over a UI control.
        /// </summary>
        public bool pointerOverUI { get; set; }

        public bool IsPointerOverGameObject()
        {
            return pointerOverUI;
        }
    }
}
