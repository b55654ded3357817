/*
 * Extension methods that start and stop a coroutine by the name of the method a delegate points
 * to, using MonoBehaviour's string-based coroutine calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TordeRel
{
    public static class MonoBehaviourHelper
    {
        public static void StartCoroutine(this MonoBehaviour monoBehaviour, Func<System.Collections.IEnumerator> coroutine, object parameter = null)
        {
            // Only the method name is passed on, so the method is looked up on this MonoBehaviour.
            monoBehaviour.StartCoroutine(coroutine.Method.Name, parameter);
        }

        public static void StopCoroutine(this MonoBehaviour monoBehaviour, Func<System.Collections.IEnumerator> coroutine)
        {
            monoBehaviour.StopCoroutine(coroutine.Method.Name);            
        }
    }
}
