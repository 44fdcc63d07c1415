/*
 * Opens a file given by its uri string; the call returns nothing.
 */
namespace TORDALOR.Interfaces
{
    public interface IPdfViewer
    {
        void OpenFile(string uri);
    }
}
