/*
 * Callback signatures for a gateway connection opening and being lost.
 */
using System;
namespace LanneNia.Gateway
{
    public delegate void OnConnectedEventHandler(Object sender);

    public delegate void OnConnectionLostEventHandler(Object sender); 

}
