/*
 * Contract for a byte channel that can be opened and closed, sends a stream with Transmit and
 * reports incoming bytes through OnReceive.
 */
using System;
using System.IO;
using System.IO.Ports;

namespace LanneNia.Comms
{
    public delegate void OnReceiveEventHandler(object Sender, MemoryStream buffer);

    public interface ICommunication
    {
        event OnReceiveEventHandler OnReceive;

        bool Open { get; set; }

        bool Transmit(MemoryStream buffer);

        Boolean Available { get;}
    }
}
