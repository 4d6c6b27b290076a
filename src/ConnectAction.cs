namespace BelreNia
{
    /// <summary>
    /// What ExecuteConnectAction does once the printer is found.
    /// </summary>
    public enum ConnectAction
    {
        Read,
        ReadDefaults,
        Apply,
    }
}
