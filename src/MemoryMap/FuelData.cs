using System.Runtime.InteropServices;

namespace MemoryMap
{
    /// <summary>
    /// The quantity in each of the simulator's eight tanks, in the simulator's units.
    /// </summary>
    public class FuelData : SharedMemory<FuelData.Block>
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct Block
        {
            public double FuelQty1;
            public double FuelQty2;
            public double FuelQty3;
            public double FuelQty4;
            public double FuelQty5;
            public double FuelQty6;
            public double FuelQty7;
            public double FuelQty8;
        }
    }
}
