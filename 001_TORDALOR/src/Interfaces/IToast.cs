/*
 * Declares no members; as written it serves only as a type.
 */
namespace TORDALOR.Interfaces
{
    public interface IToast
    {
    }
}
