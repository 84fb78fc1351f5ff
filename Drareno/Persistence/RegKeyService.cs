/*
 * Reads and writes registry values for one hive. The index selects the hive from REG_KEY and the
 * root path from ROOT_KEY, and the requested key is joined to that root with a backslash. Every
 * access opens the subkey, works on it and closes it again under a lock on the instance. Setting
 * creates missing keys. Getting returns null when the key or value is absent, and the typed
 * getters convert that result.
 */
using System;
using Microsoft.Win32;
using Drareno.Services.Persistence;
using Drareno.Services.Log;
using Drareno.Logging;

namespace Drareno.Persistence
{
	internal class RegKeyService : IRegistryService
    {
        internal RegKeyService(int i)
        {
            // The index is a BaseKey value, used positionally into both static arrays, so it must
            // be within their five entries.
            this.index = i;
        }


    // Encapsulate registry settings:

        public object this [String key, String attr] 
        {
            get
            {
                return this.GetValue(key, attr);
            }
            set 
            {
                this.SetValue(key, attr, value);
            }
        }

        public BaseKey BaseKey
        {
            get { return (BaseKey)index; }
        }

        public String RootKey
        {
            get { return(ROOT_KEY[index]); }
        }

        public void SetString(String key, String attr, String val)
        {
            this.SetValue(key, attr, val);
        }

        public void SetInteger(String key, String attr, int val)
        {
            this.SetValue(key, attr, val);
        }

        public void SetBytes(String key, String attr, byte[] val)
        {
             this.SetValue(key, attr, val);
        }

        public void SetValue(String key, String attr, Object val) 
        {
            lock(this)
            {
                // CreateSubKey opens the key for writing and creates any missing part of the path.
                RegistryKey subKey = REG_KEY[index].CreateSubKey(ROOT_KEY[index] + "\\" + key);
                if (subKey != null)
                {
                    subKey.SetValue(attr, val);
                    subKey.Close();
                }
            }
        }

        public String GetString(String key, String attr)
        {
            return GetValue(key, attr) as String;
        }

        public int GetInteger(String key, String attr)
        {
            // A missing value gives null, and unboxing it throws NullReferenceException; a value
            // that is not an int throws InvalidCastException.
            return (int)GetValue(key, attr);
        }

        public byte[] GetBytes(String key, String attr)
        {
            return GetValue(key, attr) as byte[];
        }

        public Object GetValue(String key, String attr)
        {
            Object res = null;
            lock(this)
            {
                // OpenSubKey opens read-only and returns null for a missing key, which yields a
                // null result.
                RegistryKey subKey = REG_KEY[index].OpenSubKey(ROOT_KEY[index] + "\\" + key);
                if (subKey != null)
                {
                    res = subKey.GetValue(attr);
                    subKey.Close();
                }
            }
            return res;
        }

    #region fields

        /// <summary>
        /// Entries are aligned by position with REG_KEY and with BaseKey.
        /// </summary>
        static private String[] ROOT_KEY = {
            "", 
            "Software\\Drareno\\Quindos6", 
            "Software\\Drareno\\Quindos6",
            "", 
            ""
        };

        static private RegistryKey[] REG_KEY = {
            Registry.ClassesRoot, 
            Registry.CurrentUser, 
            Registry.LocalMachine,
            Registry.Users,
            Registry.CurrentConfig
        };

        private int index;

    #endregion
	}
}
