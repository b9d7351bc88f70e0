// Stand-in for the IO Libraries' shared Connectivity library, which is not available: it reads
// the same registry values that library is built around. See README.md.
using Microsoft.Win32;

namespace Agilent.TMFramework.Connectivity
{
    /// <summary>
    /// Values of the installed IO Libraries Suite, read from the local machine registry; empty
    /// when the key or value is absent.
    /// </summary>
    public class IoRegistry
    {
        private const string IolsKeyName = @"SOFTWARE\Agilent\IO Libraries Suite\CurrentVersion";

        // The folder that holds the help files.
        public static string IolsInstallDir
        {
            get { return ReadValue("InstallDir"); }
        }

        public static string IOLSVersionString
        {
            get { return ReadValue("CurrentVersion"); }
        }

        private static string ReadValue(string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(IolsKeyName))
            {
                object value = (key != null) ? key.GetValue(valueName) : null;
                return (value != null) ? value.ToString() : string.Empty;
            }
        }
    }
}
