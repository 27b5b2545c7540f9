using UnityEngine;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// Finds the MonoBehaviour singleton in the loaded scenes, or makes it on a new object of its name.
    /// </summary>
    public static class UnitySingleton<T> where T : MonoBehaviour
    {
        public static T GetSingleton(bool instantiateOnNull, bool createPersistent)
        {
            T found = Object.FindObjectOfType<T>();
            if (found == null && instantiateOnNull)
            {
                found = new GameObject(typeof(T).Name).AddComponent<T>();
                if (createPersistent)
                {
                    Object.DontDestroyOnLoad(found.gameObject);
                }
            }
            return found;
        }
    }
}
