namespace TORDALOR.Interfaces
{
    public interface IToolbar
    {
        void ChangeToolbarColor(string hex);
    }
}
