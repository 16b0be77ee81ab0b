/*
 * Wraps Unity's Resources loading, remembering each asset it loaded in a static list so that one
 * asset or all of them can be unloaded later.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace CalvaRen
{
    public class ResourceLoader
    {
        private static List<UnityEngine.Object> m_LoadedObjects = new List<UnityEngine.Object>();

        public static T LoadResource<T>(string _Path) where T : UnityEngine.Object
        {
            T loadResult = Resources.Load<T>(_Path);
            // On a failed load an error is logged and null is returned, and nothing is tracked.
            if (loadResult == null)
            {
                Debug.LogError("Warning : your asset couldn't be loaded.");
                return null;
            }
            // Loading the same asset twice adds it twice, and List.Remove takes out only one
            // occurrence.
            m_LoadedObjects.Add(loadResult);
            return loadResult;
        }

        public static void UnloadResource(UnityEngine.Object _ToUnload)
        {
            // Only assets loaded through this class are unloaded; anything else just logs an
            // error.
            if (m_LoadedObjects.Contains(_ToUnload))
            {
                m_LoadedObjects.Remove(_ToUnload);
                Resources.UnloadAsset(_ToUnload);
            }
            else
            {
                Debug.LogError("Warning : nothing to be deloaded here.");
            }
        }

        public static void UnloadAllResources()
        {
            foreach (UnityEngine.Object obj in m_LoadedObjects)
            {
                Resources.UnloadAsset(obj);
            }
            // The list is cleared after the loop because changing a List during a foreach over it
            // throws.
            m_LoadedObjects.Clear();
        }
    }
}
