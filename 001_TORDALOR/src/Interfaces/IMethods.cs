/*
 * CloseApp is what BackButtonHelper calls to leave the app on back.
 */
namespace TORDALOR.Interfaces
{
    public interface IMethods
    {
        void CloseApp();
    }
}
