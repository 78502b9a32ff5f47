namespace Utility
{
    /// <summary>
    /// Where the gauge keeps its files. FuelGaugeForm sets both in its constructor: the folder of
    /// the executable, and the INI file in it that IniFiles reads and writes.
    /// </summary>
    public static class ApplicationSettings
    {
        public static string dataFilePath;

        public static string iniPathInstrument;
    }
}
