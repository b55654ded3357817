/*
 * Maps Unity's Application.platform to the smaller Platform enum. The three editor platforms
 * collapse into Editor and the three WSA player architectures into WSA, while each other listed
 * player gets its own member. GetPlatform reads the platform afresh on every call and keeps no
 * state.
 */
using UnityEngine;

namespace TordeRel
{
    public static class PlatformHelper
    {
        public enum Platform
        {
            Ios,
            Android,
            WindowsPhone,
            Editor,
            Windows,
            Mac,
            Linux,
            WSA,
            XBoxOne,
            PS4,
        }

        public static Platform GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return Platform.Ios;
                case RuntimePlatform.Android:
                    return Platform.Android;
                // Editor takes precedence over the host system, so running in the Windows, macOS
                // or Linux editor never gives Windows, Mac or Linux.
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.LinuxEditor:
                    return Platform.Editor;
                case RuntimePlatform.WindowsPlayer:
                    return Platform.Windows;
                case RuntimePlatform.OSXPlayer:
                    return Platform.Mac;
                case RuntimePlatform.LinuxPlayer:
                    return Platform.Linux;
                // The X86, X64 and ARM builds are not told apart.
                case RuntimePlatform.WSAPlayerX86:
                case RuntimePlatform.WSAPlayerX64:
                case RuntimePlatform.WSAPlayerARM:
                    return Platform.WSA;
                case RuntimePlatform.XboxOne:
                    return Platform.XBoxOne;
                case RuntimePlatform.PS4:
                    return Platform.PS4;
                default:
                    // Other platforms count as WindowsPhone, the one member treated as an unknown
                    // touch device: its Screen.dpi is used, with the touch default as fallback.
                    return Platform.WindowsPhone;
            }
        }
    }
}
