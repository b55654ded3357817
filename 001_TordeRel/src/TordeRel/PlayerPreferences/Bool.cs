/*
 * Stores one boolean setting under a string key, through a static hook shared by all instances
 * when one is set and otherwise through Unity PlayerPrefs as 1 or 0, raising Changed after each
 * write.
 */
using System;
using UnityEngine;

namespace TordeRel.PlayerPreferences
{
    public class Bool
    {
        public static IExternalPlayerPrefsHook<bool> hook;

        public System.Action<bool> Changed;
        string key;
        bool initial;

        public bool value
        {
            get
            {
                if (hook != null)
                {
                    bool result;
                    if (hook.GetValue(key, out result))
                        return result;

                    // With no stored value, this writes initial through the setter, so Changed
                    // fires with the default.
                    value = initial;
                    return initial;
                }

                // Reading a missing key first saves initial, so any read creates the entry.
                if (!PlayerPrefs.HasKey(key))
                {
                    PlayerPrefs.SetInt(key, initial ? 1 : 0);
                    PlayerPrefs.Save();
                }
                return PlayerPrefs.GetInt(key) != 0;
            }
            set
            {
                if (hook != null)
                {
                    hook.SetValue(key, value);
                }
                else
                {
                    PlayerPrefs.SetInt(key, value ? 1 : 0);
                    PlayerPrefs.Save();
                }
                // Fires on every assignment, even when the value is unchanged.
                if (Changed != null)
                    Changed(value);
            }
        }

        public bool hasKey
        {
            get
            {
                if (hook != null)
                    return hook.hasKey(key);
                return PlayerPrefs.HasKey(key);
            }
        }

        public Bool(string key, bool initial = false)
        {
            this.key = key;
            this.initial = initial;
        }
    }
}
