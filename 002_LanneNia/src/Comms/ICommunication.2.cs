using System;
using System.IO;

namespace LanneNia.Comms
{
    /// <summary>
    /// The serial link. Received data arrives through OnReceive rather than as a return value from
    /// Transmit.
    /// </summary>
    public interface ICommunication
    {
        bool Open
        {
            get;
            set;
        }

        /// <summary>
        /// Returns whether the buffer was sent.
        /// </summary>
        bool Transmit(MemoryStream buffer);

        event OnReceiveEventHandler OnReceive;

        Boolean Available { get;}
    }

    public delegate void OnReceiveEventHandler(Object sender, MemoryStream buffer);
}
