/*
 * Exposes a member name that can be both read and set.
 */
namespace TordeRel
{
    public interface IMemberName
    {
        string MemberName { get; set; }
    }
}
