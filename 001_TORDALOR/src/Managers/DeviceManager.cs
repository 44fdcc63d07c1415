namespace TORDALOR.Managers
{
    /// <summary>
    /// Screen facts the platform reports at start-up.
    /// </summary>
    public static class DeviceManager
    {
        /// <summary>
        /// Dots per inch; images are asked for at this scale.
        /// </summary>
        public static int CurrentScreenResolution { get; private set; }

        /// <summary>
        /// Width in density-independent pixels.
        /// </summary>
        public static int DeviceWidth { get; private set; }

        public static void ChangeCurrentScreenResolution(int resolution)
        {
            CurrentScreenResolution = resolution;
        }

        public static void SetDeviceWidth(int width)
        {
            DeviceWidth = width;
        }
    }
}
