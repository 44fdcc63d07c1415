namespace TORDALOR.Constants
{
    public class NavigationConstants
    {
        /// <summary>
        /// The sections of the side menu, by the number the root page opens them with.
        /// </summary>
        public enum Index
        {
            Home = 0,
            Scanner = 1,
            Favourites = 2,
            Filter = 3,
            ShoppingCart = 5,
            ColorClicker = 6,
            Shop = 7,
            Calculator = 8,
            Settings = 9,
            LogInOut = 10
        }
    }
}
