namespace BelreNia
{
    /// <summary>
    /// What a queued command asks for. QueueCommandFrame puts the value into the frame's header
    /// and ParseResponse reads it back from the response, so each value is at most 0x3F.
    /// </summary>
    public enum CommandTarget
    {
        WrittenPrinterId,
        PrinterId,
        TypeId,
        BtDeviceName,
        BtSecurityMode,
        BtInquiryResponse,
        BtAssociationModel,
        BtIosAutoConnect,
        BtProfileMode,
        BtDeviceNameDefault,
        BtSecurityModeDefault,
        BtInquiryResponseDefault,
        BtAssociationModelDefault,
        BtIosAutoConnectDefault,
        BtProfileModeDefault,
        BtPinCodeDefault,
        LanDhcpTimeout,
        LanReceiveTimeout,
        LanSaveDhcpInfo,
        LanDhcpTimeoutDefault,
        LanReceiveTimeoutDefault,
        LanSaveDhcpInfoDefault,
        PrinterSerialNumber,
        CurrentSerialNumber,
        UsbSettingInputDefault,
        SerialBaudrate,
        SerialParity,
        SerialBusyConditions,
        SerialFlowControl,
        SerialPrinterBusy,
        SerialHostBusy,
        SerialBreak,
        SerialBusyThreshold,
        SerialDefaults,
    }
}
