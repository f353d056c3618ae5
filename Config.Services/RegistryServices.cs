/*
 * Wraps one registry key under the current user's hive. CreateSubKey or OpenSubKey must run first
 * to set the shared key, and every other method works relative to it. Reads, writes and deletes do
 * nothing or return null while no key is open. Renaming copies a named child key, with all its
 * values and subkeys, and then deletes the original tree; failures are reported as false rather
 * than thrown.
 */
using Microsoft.Win32;

namespace Config.Services
{
    public class RegistryServices
    {
        /// <summary>
        /// Null until CreateSubKey or a successful OpenSubKey sets it.
        /// </summary>
        private RegistryKey sub_key;
        
        public RegistryServices()
        {

        }

        /// <summary>
        /// Convenience method to setup the sub key
        /// </summary>
        /// <param name="sub_key"></param>
        public void CreateSubKey(string sub_key)
        {
            this.sub_key = Registry.CurrentUser.CreateSubKey(sub_key);
        }

        public bool OpenSubKey(string sub_key)
        {
            bool opened = false;

            // Opened writable so that SetValue, DeleteValue and the copy and rename methods can
            // change it. A missing key replaces any key opened earlier with null and returns
            // false.
            this.sub_key = Registry.CurrentUser.OpenSubKey(sub_key, true);
            if (this.sub_key != null) opened = true;

            return opened;
        }

        public object GetValue(string value_name)
        {
            object value = null;

            if (sub_key != null)
            {
                value = sub_key.GetValue(value_name);
            }

            return value;
        }

        public void SetValue(string value_name, object value)
        {
            if (sub_key != null)
            {
                sub_key.SetValue(value_name, value);
            }
        }

        public void DeleteValue(string value_name)
        {
            // Going through GetValue first means a value that is not there, or a key that was
            // never opened, is skipped instead of making DeleteValue throw.
            if (GetValue(value_name) != null)
            {
                sub_key.DeleteValue(value_name);
            }
        }

        /// <summary>
        /// This is a bit cheeky as there's no RegRenameKey method or equivalent
        /// </summary>
        public bool RenameSubKey(string sub_key_name, string new_sub_key_name)
        {
            bool result = false;

            // The source tree is deleted only after the whole copy succeeded, so a failed copy
            // leaves the original untouched.
            if (CopyKey(sub_key_name, new_sub_key_name))
            {
                try
                {
                    // If this delete fails, false is returned but the copy stays, so both keys
                    // then exist.
                    this.sub_key.DeleteSubKeyTree(sub_key_name);
                    result = true;
                }
                catch { }
            }

            return result;
        }

        public bool CopyKey(string source_key_name, string destination_key_name)
        {
            bool result = false;

            try
            {
                using (RegistryKey source_key = this.sub_key.OpenSubKey(source_key_name))
                {
                    if (source_key != null)
                    {
                        // CreateSubKey opens the destination if it already exists, so copied
                        // values merge into it and overwrite values of the same name.
                        using (RegistryKey destination_key = this.sub_key.CreateSubKey(destination_key_name))
                            RecurseCopyKey(source_key, destination_key);
                        result = true;
                    }
                }
            }
            catch { }

            return result;
        }

        private void RecurseCopyKey(RegistryKey source_key, RegistryKey destination_key)
        {
            // copy the registry values
            string[] value_names = source_key.GetValueNames();
            foreach (string value_name in value_names)
            {
                // Passing the source's value kind keeps the stored type, so a DWORD stays a DWORD
                // instead of being inferred from the boxed object.
                destination_key.SetValue(value_name, source_key.GetValue(value_name), source_key.GetValueKind(value_name));
            }

            // copy the subkeys
            string[] subkeys = source_key.GetSubKeyNames();
            foreach (string subkey in subkeys)
            {
                // Copies subkeys depth-first, closing each pair of keys once it is copied.
                using (RegistryKey source_subkey = source_key.OpenSubKey(subkey))
                using (RegistryKey destination_subkey = destination_key.CreateSubKey(subkey))
                    RecurseCopyKey(source_subkey, destination_subkey);
            }
        }
    }
}
