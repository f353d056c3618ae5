/*
 * Contract for a message exposing its id, payload stream and serialized bytes.
 */
using System;
using System.IO;

namespace LanneNia.Message
{
    public interface IAdvancedMessage
    {
        Byte Id { get; }
        MemoryStream Data { get; }
        Byte[] ToArray();
        MemoryStream ToMemoryStream();
    }
}
