/*
 * Keeps named channels in a Hashtable and routes Open, Channel and Transmit to the one selected by
 * Id. Every added channel's OnReceive is forwarded through this object's own OnReceive, with this
 * object as sender, whether or not that channel is selected. Selecting an unknown id leaves no
 * channel selected, so Id must be set to a known id before Transmit.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;

namespace LanneNia.Comms
{
    public class Communication
    {
        #region Private attributes
        /// <summary>
        /// Keyed by id string, with ICommunication values.
        /// </summary>
        Hashtable comms_channels;
        ICommunication current_channel;
        string current_id;
        #endregion

        #region Events
        public event OnReceiveEventHandler OnReceive;
        #endregion

        #region Public properties
        public string Id
        {
            get { return current_id; }
            set { SetId(value); }
        }
        public ICommunication Channel { get { return GetChannel(); } }
        public bool Open
        {
            get { return GetOpen(); }
            set { SetOpen(value); }
        }
        public int Count { get { return comms_channels.Count; } }
        #endregion

        #region Get/Set
        /// <summary>
        /// Looks up by the stored id rather than reading current_channel; null when none is
        /// selected.
        /// </summary>
        private ICommunication GetChannel()
        {
            try
            {
                return ((ICommunication)comms_channels[current_id]);                
            }
            catch
            {
                return null;
            }
        }

        public bool ContainsChannel(string channel_id)
        {
            return comms_channels.Contains(channel_id);
        }

        /// <summary>
        /// Closes the selected channel first, then detaches the receive handler from each channel
        /// so none reports here any longer, then empties the table. Resetting Id afterwards finds
        /// no channel and so clears the selection.
        /// </summary>
        public void ClearChannels()
        {
            Open = false;
            foreach (ICommunication channel in comms_channels.Values)
                channel.OnReceive -= DataReceived;
            comms_channels.Clear();
            Id = "";
        }

        bool GetOpen()
        {
            bool open = false;

            if (current_channel != null)
                open = current_channel.Open;

            return open;
        }

        void SetOpen(bool value)
        {
            if (current_channel != null)
                current_channel.Open = value;
        }

        /// <summary>
        /// A missing id yields null and clears the selection; a null id makes the Hashtable throw,
        /// and the catch likewise leaves nothing selected.
        /// </summary>
        void SetId(string id)
        {
            try
            {
                current_channel = (ICommunication)comms_channels[id];
                if (current_channel != null)
                    current_id = id;
                else
                    current_id = "";

            }
            catch
            {
                current_channel = null;
                current_id = "";
            }
        }
        #endregion

        #region Public methods
        public Communication()
        {
            current_channel = null;
            current_id = "";
            comms_channels = new Hashtable();
            comms_channels.Clear();
        }

        /// <summary>
        /// Returns false when the id is already present; the receive handler is attached only
        /// after the add succeeds.
        /// </summary>
        public bool Add(ICommunication channel, string id)
        {
            try
            {
                comms_channels.Add(id, channel);
                channel.OnReceive += new OnReceiveEventHandler(DataReceived);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Relays data from any channel; the original sender is replaced by this object.
        /// </summary>
        public void DataReceived(object sender, MemoryStream buffer)
        {
            if (OnReceive != null)
                OnReceive(this, buffer);
        }

        /// <summary>
        /// Throws if no channel is selected, since current_channel is then null.
        /// </summary>
        public bool Transmit(MemoryStream buffer)
        {
            return current_channel.Transmit(buffer);
        }
        #endregion


    }
}
