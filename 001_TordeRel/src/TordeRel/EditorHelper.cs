/*
 * Declares an empty EditorHelper class with no fields or methods.
 */
namespace TordeRel
{
    public class EditorHelper
    {
        
    }
}
