/*
 * Records each distinct message once in a static list together with a display flag, and writes a
 * message to the Unity console only while its entry's flag is true.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace CalvaRen
{
    public class LogManager
    {
        [Serializable]
        public struct Log
        {
            public string m_Log;
            public bool m_Displaying;
        }

        [SerializeField]
        private static List<Log> m_SerializeableLogs = new List<Log>();

        /// <summary>
        /// Returns the live list rather than a copy; since Log is a struct, a flag changes only
        /// when the whole element is replaced.
        /// </summary>
        public static List<Log> GetLogs()
        {
            return m_SerializeableLogs;
        }

        public static void DebugLog(string _Log)
        {
            Log log = new Log
            {
                m_Log = null,
                m_Displaying = true
            };
            // The scan does not stop at a match, but entries are only added when none matches, so
            // at most one entry per message exists.
            foreach (Log savedLog in m_SerializeableLogs)
            {
                if (savedLog.m_Log == _Log)
                {
                    log = savedLog;
                }
            }
            if (log.m_Log == null)
            {
                log = new Log { m_Log = _Log, m_Displaying = true};
                m_SerializeableLogs.Add(log);
            }
            // New messages start with the flag set, so they print the first time they are logged.
            if (log.m_Displaying)
            {
                Debug.Log(_Log);
            }
        }
    }
}
