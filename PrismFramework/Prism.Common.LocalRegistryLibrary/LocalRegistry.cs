using Microsoft.Win32;

namespace Prism.Common.LocalRegistryLibrary
{
    /// <summary>
    /// Values under HKEY_LOCAL_MACHINE.
    /// </summary>
    public static class LocalRegistry
    {
        /// <summary>
        /// The value as text; null when the key or the value is missing.
        /// </summary>
        public static string GetRegistryValue(string keyPath, string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                object value = key == null ? null : key.GetValue(valueName);
                return value == null ? null : value.ToString();
            }
        }

        public static bool RegistryValueExists(string keyPath, string valueName)
        {
            return GetRegistryValue(keyPath, valueName) != null;
        }
    }
}
