// Stand-in for the program's hidden strings. The first commit keeps its own strings out of a
// reader's sight behind ResourceStrings.Get (001_part) and ResourceStrings2.er (003_part); they are
// not decoded here. Each call returns its number as text, so labels, menu texts and resource keys
// show that number.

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
