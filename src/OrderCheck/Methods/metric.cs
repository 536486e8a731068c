using Microsoft.Win32;

namespace OrderCheck.Methods
{
    /// <summary>
    /// Identifies this machine.
    /// </summary>
    class metric
    {
        /// <summary>
        /// The MachineGuid that Windows keeps under HKLM\SOFTWARE\Microsoft\Cryptography, read from the
        /// 64-bit view; null when it can't be read.
        /// </summary>
        public static string GetMachineGuid()
        {
            try
            {
                using (var hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var key = hive.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    return key?.GetValue("MachineGuid")?.ToString();
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
