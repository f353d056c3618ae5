/*
 * Callback signature that hands a received advanced message to its listeners.
 */
using System;

using LanneNia.Message;

namespace LanneNia.Gateway
{
    public delegate void OnMessageReceivedHandler(Object sender, LanneNia.Message.IAdvancedMessage msg);
}
