namespace LanneNia
{
    /// <summary>
    /// Which side of the link asks for the panel details: sent as the first selection byte of a
    /// panel details request.
    /// </summary>
    public enum TransferInterfaceStatus : byte
    {
        PANEL = 0x01
    }

    /// <summary>
    /// How the data that follows is sent: the second selection byte of a panel details request.
    /// </summary>
    public enum TransferDataType : byte
    {
        STREAMED = 0x01
    }
}
