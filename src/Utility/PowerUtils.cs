using MemoryMap;

namespace Utility
{
    /// <summary>
    /// Tells whether the gauge has power. The simulator reports its electrical power in
    /// MiscData.data.IsPowered, above 0 meaning powered.
    /// </summary>
    public static class PowerUtils
    {
        /// <summary>
        /// Reads the shared data once, so the first answer of IsSwitchedOn follows the simulator
        /// before the value timer's first read.
        /// </summary>
        public static void initialize()
        {
            MiscData.read();
        }

        /// <summary>
        /// alwaysOn: the gauge has power whatever the simulator reports. onDemand: the gauge is fed
        /// from the simulator's power, so it is on only while the simulator reports power; without
        /// it the gauge is always on.
        /// </summary>
        public static bool IsSwitchedOn(bool alwaysOn, bool onDemand)
        {
            return alwaysOn || !onDemand || MiscData.data.IsPowered > 0;
        }
    }
}
