/*
 * Conversions between string and SecureString, plus a null-aware emptiness check and an equality
 * test. The unmanaged copies that the conversion back to string and the equality test create are
 * zeroed and freed in finally blocks.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace Zenranix.Modeler.Utility;

public static class SecureStringUtil
{
    public static string ToUnsecuredString(this SecureString secureString)
    {
        if (secureString == null)
        {
            return null;
        }

        var unmanagedHandle = IntPtr.Zero;

        try
        {
            // The secret is copied into unmanaged memory and read back as a managed string; the
            // finally block then zeroes and frees the unmanaged copy.
            unmanagedHandle = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            return Marshal.PtrToStringUni(unmanagedHandle);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedHandle);
        }
    }

    public static bool IsNullOrEmpty(this SecureString secureString)
    {
        return secureString == null || secureString.Length == 0;
    }

    public static SecureString ToSecureString(this string unsecureString)
    {
        if (unsecureString == null)
        {
            return null;
        }

        var location = new SecureString();
        // Appends one character at a time. A null input gives null, and an empty string gives an
        // empty SecureString.
        unsecureString.ToList().ForEach(location.AppendChar);
        return location;
    }

    public static bool IsEqualTo(this SecureString thisString, SecureString otherString)
    {
        // Two nulls compare equal, and exactly one null compares unequal.
        if (thisString == null && otherString == null) return true;
        if (thisString == null || otherString == null) return false;

        var thisStringPtr = IntPtr.Zero;
        var otherStringPtr = IntPtr.Zero;
        try
        {
            thisStringPtr = Marshal.SecureStringToBSTR(thisString);
            otherStringPtr = Marshal.SecureStringToBSTR(otherString);

            // A BSTR stores its byte length in the four bytes before the pointer, so a
            // two-character string reports 4. Unequal lengths end the comparison early.
            var thisStringBytesNumber = Marshal.ReadInt32(thisStringPtr, -4);
            var otherStringBytesNumber = Marshal.ReadInt32(otherStringPtr, -4);

            if (thisStringBytesNumber != otherStringBytesNumber) return false;

            return Enumerable.Range(0, thisStringBytesNumber)
                .All(index => Marshal.ReadByte(thisStringPtr, index)
                    == Marshal.ReadByte(otherStringPtr, index));
        }
        finally
        {
            if (thisStringPtr != IntPtr.Zero)
                Marshal.ZeroFreeBSTR(thisStringPtr);

            if (otherStringPtr != IntPtr.Zero)
                Marshal.ZeroFreeBSTR(otherStringPtr);
        }
    }
}
