namespace Utility
{
    /// <summary>
    /// The gauge's settings before any INI value is read. A start with panel parameters overwrites
    /// all but defaultStepping and instrumentLicensed in StartUp.parseCommandLine.
    /// </summary>
    public static class InstrumentSettings
    {
        // The number of animation ticks a needle takes to reach a new value.
        public static int defaultStepping = 10;

        // The milliseconds between two reads of the shared memory.
        public static int valueReadInterval = 500;

        public static bool lockInstrument;

        public static bool showBezel = true;

        // "NightLight" or "LitDial" picks the ring that shows while it is dark; any other text
        // shows neither.
        public static string instrumentLighting = "NightLight";

        public static bool enableNightMode = true;

        public static string panelName = "";

        public static string instrumentNumber = "";

        // Nothing sets this, so the gauge always runs as a trial and hides itself after ten minutes.
        public static readonly bool instrumentLicensed = false;
    }
}
