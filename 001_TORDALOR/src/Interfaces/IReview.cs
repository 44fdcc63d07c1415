namespace TORDALOR.Interfaces
{
    public interface IReview
    {
        /// <summary>
        /// Opens the store page of the given package, or of this app when none is given.
        /// </summary>
        void ReviewApp(string packageName = null);
    }
}
