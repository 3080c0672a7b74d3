/*
 * Base class that gives a component type one instance which survives scene loads; the first copy
 * to wake claims the slot, and any later duplicate destroys its whole GameObject.
 */
using UnityEngine;

namespace _CustomUtilities
{
    public class PersistentSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                // Resolves the instance lazily: an existing one in the scene is reused, otherwise
                // a new empty GameObject hosts a fresh component.
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();

                    if (_instance == null)
                    {
                        GameObject go = new GameObject();
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if ((_instance == null))
            {
                _instance = this as T;
                DontDestroyOnLoad(_instance.transform.gameObject);
            }
            else if (this != _instance)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
