/*
 * Wraps a string in double quotes, and GetService uses it in its error log.
 */
namespace TordeRel
{
    public static class StringHelper
    {
        // null gives "\"\"".
        public static string Quoted(this string s)
        {
            return "\"" + s + "\"";
        }
    }
}
