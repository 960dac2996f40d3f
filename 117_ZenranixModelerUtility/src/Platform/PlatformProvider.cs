/*
 * Reports the current operating system. Windows is detected by the line separator being CR LF. Mac
 * is detected once, lazily, by calling libc's uname and comparing the system name with "darwin",
 * and the result is cached for later reads.
 */
using System;
using System.Runtime.InteropServices;

namespace Zenranix.Modeler.Utility.Platform
{
    [Service]
    public class PlatformProvider : IPlatformProvider
    {
		public bool IsWindows => Environment.NewLine == "\r\n";
        public bool IsMac => isMac.Value;
        private readonly Lazy<bool> isMac = new Lazy<bool>(() => GetUnixOperatingSystemName().ToLower() == "darwin");

        [DllImport("libc")]
        private static extern int uname(IntPtr buffer);

        private static string GetUnixOperatingSystemName()
        {
            var uname = IntPtr.Zero;
            var unixName = "";
            try
            {
                // The 8 KB buffer receives the uname structure, and its first field, the system
                // name, is read as a null-terminated ANSI string. Any failure, such as libc not
                // loading, is swallowed and the empty string is returned, which makes IsMac false.
                uname = Marshal.AllocHGlobal(8 * 1024);
                if (PlatformProvider.uname(uname) == 0)
                {
                    unixName = Marshal.PtrToStringAnsi(uname);
                }
            }
            catch
            {
            }
            finally
            {
                if (uname != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(uname);
                }
            }

            return unixName;
        }
    }
}
