using System.IO;
using System.IO.Ports;

namespace LanneNia.Comms
{
    /// <summary>
    /// The buffer holds the bytes received by one read.
    /// </summary>
    public delegate void OnReceiveEventHandler(object Sender, MemoryStream buffer);

    public interface ICommunication
    {
        event OnReceiveEventHandler OnReceive;

        bool Open { get; set; }
        bool Transmit(MemoryStream buffer);
    }
}
