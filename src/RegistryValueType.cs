namespace BelreNia
{
    /// <summary>
    /// Access rights for RegOpenKeyEx.
    /// </summary>
    public enum RegistryValueType : uint
    {
        QueryValue = 1,
    }
}
