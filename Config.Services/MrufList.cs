using System;
using System.Collections.Generic;
using System.IO;

namespace Config.Services
{
    /// <summary>
    /// Most-recently-used file list kept in the registry as values MRUF0 to MRUF(max_items-1), with
    /// the newest item in MRUF0.
    /// </summary>
    public class MrufList
    {
        private int max_items;
        private RegistryServices registry_services;
        private List<string> mruf_list;

        public int MaxItems
        {
            get { return max_items; }
            set { max_items = value; }
        }

        public List<string> Items
        {
            get { return mruf_list; }
        }

        public MrufList(RegistryServices registry_services, int max_items)
        {
            this.registry_services = registry_services;
            this.max_items = max_items;

            mruf_list = new List<string>();
            Initialise();
        }

        private void Initialise()
        {
            // read from the registry
            int slot = 0;
            // Gaps in the numbering are skipped without stopping the read, so MRUF0 and MRUF2 with
            // no MRUF1 still load both.
            while (slot < max_items)
            {
                object value = registry_services.GetValue("MRUF" + Convert.ToString(slot));

                if (value != null)
                {
                    // Appended, so the items keep their order and a gap leaves no hole.
                    mruf_list.Add(Convert.ToString(value));
                }
                slot++;
            }

            // remove items from list that are no longer in the registry
            RebuildList();

            // update the registry back to max_item entries
            UpdateRegistry();
        }

        /// <summary>
        /// Drops every listed path that no longer exists on disk.
        /// </summary>
        private void RebuildList()
        {
            List<string> items_to_remove = new List<string>();

            // if the files don't exist then we need to remove them from the list
            foreach (string file in mruf_list)
            {
                if (File.Exists(file) == false)
                {
                    items_to_remove.Add(file);
                }
            }

            // remove the missing items
            foreach (string file in items_to_remove)
            {
                mruf_list.Remove(file);
            }
        }

        private void UpdateRegistry()
        {
            // clear the registry
            int slot = 0;
            while (slot < max_items)
            {
                // Every slot up to max_items is deleted first so shortened lists leave no stale
                // values behind.
                registry_services.DeleteValue("MRUF" + Convert.ToString(slot));
                slot++;
            }

            slot = 0;
            foreach (string item_name in mruf_list)
            {
                registry_services.SetValue("MRUF" + Convert.ToString(slot), item_name);
                slot++;
            }
        }

        public void InsertItem(string value)
        {
            // if already in the list then remove it
            if (mruf_list.IndexOf(value) > -1) mruf_list.Remove(value);

            // insert this element
            mruf_list.Insert(0, value);

            // The oldest items fall off the end once the list is longer than max_items.
            while (mruf_list.Count > max_items)
            {
                mruf_list.RemoveAt(mruf_list.Count - 1);
            }

            // update the registry back to max_item entries
            UpdateRegistry();
        }
    }
}
