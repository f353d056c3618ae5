/*
 * Message-namespace callback signatures for a connection opening and being lost.
 */
using System;

namespace LanneNia.Message
{
    public delegate void OnConnectedEventHandler(Object sender);

    public delegate void OnConnectionLostEventHandler(Object sender);
}
