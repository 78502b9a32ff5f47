using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// The simulator's surroundings: IsDark above 0 means it is dark outside.
    /// </summary>
    public class EnviroData : SharedMemory<EnviroData.Block>
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct Block
        {
            public int IsDark;
        }
    }
}
