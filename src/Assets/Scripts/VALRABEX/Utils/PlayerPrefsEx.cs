/*
 * Wraps PlayerPrefs integer access: a read falls back to a default for an absent key, and a write
 * is saved at once.
 */
using UnityEngine;

namespace VALRABEX.Utils
{
    public static class PlayerPrefsEx
    {
        public static int GetInt(string key, int defaultValue)
        {
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetInt(key);
            }
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            // Saving on each write keeps the value even if the app stops abruptly.
            PlayerPrefs.Save();
        }
    }
}
