/*
 * Declares SendFeedback, which takes no arguments and returns nothing.
 */
namespace TORDALOR.Interfaces
{
    public interface IFeedback
    {
        void SendFeedback();
    }
}
