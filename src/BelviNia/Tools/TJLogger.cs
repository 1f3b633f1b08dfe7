/*
 * Base-class helpers that log to the Unity console, prefixing each message with the runtime class
 * name.
 */
using UnityEngine;

namespace BelviNia.Tools
{
    public class TJLogger
    {
        protected void TJLog(string msg)
        {
            Debug.Log("[" + GetType().Name + "] " + msg);
        }

        protected void TJLogError(string msg)
        {
            Debug.LogError("[" + GetType().Name + "] " + msg);
        }
    }
}
