/*
 * Calls the action only when it is not null, so a null action does nothing.
 */
using System;

namespace TordeRel
{
    public static class ActionHelper
    {
        public static void InvokeNullChecked(this Action action)
        {
            action?.Invoke();
        }
    }
}
