using TordeRel;
using UnityEngine;

/// <summary>
/// Helps to determin the dimensions of the screen in real life physical centimeters. Very useful for all sort of UI-Resizing.
/// </summary>
public static class ScreenDimension
{
    const float centimetersPerInch = 2.54f;
    const float defaultDPiAssumption_Standalone = 175f;
    const float defaultDPiAssumption_TV = 175f;
    const float defaultDPiAssumption_TOUCH = 320f;

    /// <summary>
    /// Returns the dots per centimeter for the screen of the current device. If the dpi cannot be detected, a default dpi assumption for the platform is used.
    /// </summary>
    /// <returns>The dots per centimeter.</returns>
    public static float GetDotsPerCentimeter()
    {
        // Non-mobile platforms keep 0 here and always use the assumed default.
        float dpi = 0f;

        switch (PlatformHelper.GetPlatform())
        {
            case PlatformHelper.Platform.Ios:
            case PlatformHelper.Platform.Android:
            case PlatformHelper.Platform.WindowsPhone:
                dpi = Screen.dpi;
                break;
        }

        // Screen.dpi reports 0 when the device density is unknown.
        if (dpi == 0)
        {
            dpi = GetDefaultDPI();
        }

        // For example, 320 dpi / 2.54 ≈ 126 dots per centimetre.
        return dpi / centimetersPerInch;
    }

    /// <summary>
    /// Gets the width of the screen real in cm.
    /// </summary>
    /// <returns>The sceen width in centimeter.</returns>
    public static float GetScreenWidthInCm()
    {
        // With a fallback dpi the width cancels out: touch screens always give 1920 * 2.54 / 320 =
        // 15.24 cm, standalone and TV about 27.9 cm.
        return Screen.width / GetDotsPerCentimeter();
    }

    static float GetDefaultDPI()
    {
        switch (PlatformHelper.GetPlatform())
        {
            case PlatformHelper.Platform.Ios:
            case PlatformHelper.Platform.Android:
                // For example, a 1080-pixel-wide screen gives 320 / 1920 * 1080 = 180 dpi.
                return defaultDPiAssumption_TOUCH / 1920f * Screen.width; //The assumed dpi for a full HD width, scaled by the actual width
            case PlatformHelper.Platform.Editor:
            case PlatformHelper.Platform.Windows:
            case PlatformHelper.Platform.Mac:
            case PlatformHelper.Platform.Linux:
            case PlatformHelper.Platform.WSA:
                return defaultDPiAssumption_Standalone / 1920f * Screen.width; //The assumed dpi for a full HD width, scaled by the actual width
            case PlatformHelper.Platform.XBoxOne:
            case PlatformHelper.Platform.PS4:
                return defaultDPiAssumption_TV / 1920f * Screen.width; //The assumed dpi for a full HD width, scaled by the actual width
            default:
                // Unlisted platforms get the fixed touch value, not scaled by width.
                return defaultDPiAssumption_TOUCH;
        }
    }
}
