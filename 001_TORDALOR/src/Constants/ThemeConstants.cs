/*
 * Hex color strings for primary, darker primary and text colors, kept in reassignable static
 * fields.
 */
namespace TORDALOR.Constants
{
    public class ThemeConstants
    {
        public static string PrimaryColor = "#009639";
        public static string PrimaryDarkColor = "#00782E";
        public static string TextColor = "#FFFFFF";
    }
}
