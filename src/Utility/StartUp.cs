namespace Utility
{
    public static class StartUp
    {
        /// <summary>
        /// Reads the panel parameters. Element 0 is the executable, then: 1 panelName,
        /// 2 instrumentNumber, 3 lockInstrument, 4 showBezel, 5 instrumentLighting,
        /// 6 enableNightMode, 7 valueReadInterval. Elements 8 to 11 are the panel's own and are not
        /// read. A value that does not parse keeps its setting as it was.
        /// </summary>
        public static void parseCommandLine(string[] args)
        {
            InstrumentSettings.panelName = args[1];
            InstrumentSettings.instrumentNumber = args[2];
            InstrumentSettings.lockInstrument = ParseBool(args[3], InstrumentSettings.lockInstrument);
            InstrumentSettings.showBezel = ParseBool(args[4], InstrumentSettings.showBezel);
            InstrumentSettings.instrumentLighting = args[5];
            InstrumentSettings.enableNightMode = ParseBool(args[6], InstrumentSettings.enableNightMode);

            if (int.TryParse(args[7], out var interval) && interval > 0)
            {
                InstrumentSettings.valueReadInterval = interval;
            }
        }

        private static bool ParseBool(string text, bool setting)
        {
            return bool.TryParse(text, out var value) ? value : setting;
        }
    }
}
