/*
 * Gets, sets and checks keyed values of type T, and GetValue reports whether it found one.
 */
namespace TordeRel.PlayerPreferences
{
    public interface IExternalPlayerPrefsHook<T>
    {
        bool GetValue(string key, out T value);

        void SetValue(string key, T value);

        bool hasKey(string key);
    }
}
