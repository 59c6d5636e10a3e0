/*
 * Gives non-MonoBehaviour code a per-frame hook: the object survives scene loads and raises the
 * static OnUpdate event from each Update.
 */
using UnityEngine;

namespace MobileGameFramework
{
    public class UnityScriptUpdater : MonoBehaviour
    {
        public delegate void UpdateEvent();
        public static event UpdateEvent OnUpdate;

        void Start()
        {
            DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            if (OnUpdate != null)
                OnUpdate();
        }
    }
}
