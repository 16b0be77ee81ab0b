/*
 * Keeps one static registry, shared by all callers, that maps a subject name to a multicast
 * delegate, so code can attach handlers under a string key and later fire them all by that name. A
 * subject is created empty or with a first handler, later handlers are combined into the same
 * delegate, and triggering a subject runs every handler in the order they were combined.
 */
using System.Collections.Generic;

namespace CalvaRen
{
    public class EventManager
    {
        public delegate void Action();

        private static Dictionary<string, Action> m_Subjects = new Dictionary<string, Action>();

        public static void AddSubject(string _Subject)
        {
            // Adding an existing subject does nothing, so its current handlers are kept.
            if (!m_Subjects.ContainsKey(_Subject))
            {
                m_Subjects.Add(_Subject, null);
            }
        }

        public static void AddSubject(string _Subject, Action _LinkedAction)
        {
            if (!m_Subjects.ContainsKey(_Subject))
            {
                m_Subjects.Add(_Subject, _LinkedAction);
            }
        }

        public static void RemoveSubject(string _Subject)
        {
            if (m_Subjects.ContainsKey(_Subject))
            {
                m_Subjects.Remove(_Subject);
            }
        }

        public static void AddActionToSubject(string _Subject, Action _LinkedAction)
        {
            Action action;
            // A handler already in the invocation list is skipped, so attaching the same method
            // twice still runs it once per trigger.
            if (m_Subjects.TryGetValue(_Subject, out action) && action != null)
            {
                foreach (Action act in action.GetInvocationList())
                {
                    if (act == _LinkedAction)
                    {
                        return;
                    }
                }
            }

            // The subject must already exist, because the compound assignment first reads the
            // entry and the dictionary indexer throws KeyNotFoundException for a missing key.
            m_Subjects[_Subject] += _LinkedAction;
        }

        public static void RemoveActionFromSubject(string _Subject, Action _LinkedAction)
        {
            if (m_Subjects.ContainsKey(_Subject))
            {
                // Removing the last handler leaves the subject in place with a null delegate.
                m_Subjects[_Subject] -= _LinkedAction;
            }
        }

        public static void TriggerObservers(string _Subject)
        {
            Action action;
            // Unknown subjects and subjects with no handlers are ignored rather than throwing.
            if (m_Subjects.TryGetValue(_Subject, out action) && action != null)
            {
                action.Invoke();
            }
        }
    }
}
