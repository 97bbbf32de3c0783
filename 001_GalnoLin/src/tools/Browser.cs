using System.ComponentModel;
using System.Diagnostics;

namespace GalnoLin.tools
{
    /// <summary>
    /// Opens an address in the desktop's browser. Mono on Linux cannot shell-open an address, so
    /// there the desktop's opener, xdg-open, is started with it.
    /// </summary>
    public static class Browser
    {
        public static void Open(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception)
            {
                Process.Start("xdg-open", url);
            }
        }
    }
}
