namespace TORDALOR.Interfaces
{
    public interface IToast
    {
        void ShowToast(string message);
    }
}
