namespace BelreNia
{
    /// <summary>
    /// What RedrawSettings shows: the values of a file or printer, the printer's defaults, or only the
    /// default PIN.
    /// </summary>
    public enum SettingsSource
    {
        Values,
        Defaults,
        DefaultPinCode,
    }
}
