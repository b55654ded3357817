/*
 * Asks Type.IsAssignableFrom whether a value of type b fits a.
 */
using System;

namespace TordeRel.WinRT
{
    public static class WinRTHelper
    {
        public static bool IsAssignableFrom(Type a, Type b)
        {
            return a.IsAssignableFrom(b);
        }
    }
}
