/*
 * Small helpers that turn a SecureString into a managed string, name the dark theme folder, and
 * return the localized extension names.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Zenranix.StudioPro.ExtensionsAPI;
using Zenranix.StudioPro.ExtensionsAPI.Localization;

namespace Zenranix.Modeler.Marketplace.Utils;

public static class StringUtils
{
    public static string ToUnsecureString(this SecureString secureString)
    {
        var ptr = IntPtr.Zero;
        try
        {
            // The unmanaged copy is zeroed and freed in finally, but the returned managed string
            // stays in memory.
            ptr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            return Marshal.PtrToStringUni(ptr)!;
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(ptr);
        }
    }

    public static string GetThemeDirName(this ThemeSupport theme)
    {
        // Only Dark yields a folder name, "Dark"; every other theme maps to an empty string.
        return theme.Equals(ThemeSupport.Dark) ? ThemeSupport.Dark.ToString() : string.Empty;
    }

    public static string GetExtensionName()
    {
        return Localizations.I18n("Marketplace");
    }

    public static LocalizableString GetAcceleratedExtensionName()
    {
        // The ampersand marks M as the menu access key.
        return Localizations.I18n("&Marketplace");
    }
}
