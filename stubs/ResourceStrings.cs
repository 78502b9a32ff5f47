// Stand-in for the program's hidden strings. The program keeps its own strings out of a reader's
// sight behind ResourceStrings.Get and ResourceStrings2.er; they are not decoded here. Each call
// returns its number as text, so labels, menu texts and resource keys show that number.

internal static class ResourceStrings
{
    public static string Get(int id)
    {
        return id.ToString();
    }
}

internal static class ResourceStrings2
{
    public static string er(int id)
    {
        return id.ToString();
    }
}
