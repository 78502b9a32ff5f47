using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// Simulator is the simulator's short name ("XP757" selects that aircraft's fuel factor);
    /// IsPowered above 0 means the simulator's electrical power is on.
    /// </summary>
    public class MiscData : SharedMemory<MiscData.Block>
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct Block
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string Simulator;

            public int IsPowered;
        }
    }
}
