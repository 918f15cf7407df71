/*
 * Reads and writes string values under one registry key, by default the program's key under the
 * current user. Read gives null when the key or value is missing and lets exceptions pass. Write
 * and DeleteKey instead report any failure as false.
 */
using System;
using Microsoft.Win32;

namespace Util
{
    public class RegistryManager
    {
        public RegistryKey BaseRegistryKey { get; set; } = Registry.CurrentUser;
        public string SubKey { get; set; } = "SOFTWARE\\JalmeNix";

        public string Read(string keyName)
        {
            using (RegistryKey rk = BaseRegistryKey.OpenSubKey(SubKey))
            {
                object value = rk == null ? null : rk.GetValue(keyName);
                // Values that are not strings come back through ToString; for example, a DWORD of
                // 1 reads as "1".
                return value == null ? null : value.ToString();
            }
        }

        public bool Write(string keyName, string value)
        {
            try
            {
                using (RegistryKey rk = BaseRegistryKey.CreateSubKey(SubKey))
                {
                    rk.SetValue(keyName, value);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DeleteKey(string keyName)
        {
            try
            {
                using (RegistryKey rk = BaseRegistryKey.OpenSubKey(SubKey, true))
                {
                    if (rk != null)
                    {
                        // Passing false makes a missing value no error, and a missing key also
                        // returns true.
                        rk.DeleteValue(keyName, false);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
