namespace ResourceKeys
{
    /// <summary>
    /// The program's hidden strings, looked up by number. They are not decoded here: each number
    /// comes back in the form the code already uses for such strings, "(1466)" for 1466.
    /// </summary>
    internal static class Messages
    {
        public static string GetString(int id)
        {
            return "(" + id + ")";
        }
    }
}
