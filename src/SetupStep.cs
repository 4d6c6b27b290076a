namespace BelreNia
{
    /// <summary>
    /// What SwitchMode shows: the values of a file or printer, the printer's defaults, or only the
    /// default PIN.
    /// </summary>
    public enum SetupStep
    {
        Initial,
        FromIniFile = Initial,
        FromBtnDev,
        SwicthInterface,
    }
}
