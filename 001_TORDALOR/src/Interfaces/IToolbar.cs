/*
 * An interface with no members, usable only as a marker type.
 */
namespace TORDALOR.Interfaces
{
    public interface IToolbar
    {
    }
}
