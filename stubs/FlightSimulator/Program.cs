// Stand-in for the flight simulator, the host program that fills the shared memory the gauge
// reads. It writes the values given on its command line through the gauge's own MemoryMap types,
// and exits:
//     FlightSimulator.exe FuelQty1 ... FuelQty8 IsDark Simulator IsPowered
// for example: FlightSimulator.exe 0 0 0 25 40 0 0 0 1 XP757 1
using System.Globalization;
using MemoryMap;

internal static class Program
{
    private static void Main(string[] args)
    {
        FuelData.openOrCreate();
        FuelData.initialize();
        EnviroData.openOrCreate();
        EnviroData.initialize();
        MiscData.openOrCreate();
        MiscData.initialize();

        FuelData.data = new FuelData.Block
        {
            FuelQty1 = double.Parse(args[0], CultureInfo.InvariantCulture),
            FuelQty2 = double.Parse(args[1], CultureInfo.InvariantCulture),
            FuelQty3 = double.Parse(args[2], CultureInfo.InvariantCulture),
            FuelQty4 = double.Parse(args[3], CultureInfo.InvariantCulture),
            FuelQty5 = double.Parse(args[4], CultureInfo.InvariantCulture),
            FuelQty6 = double.Parse(args[5], CultureInfo.InvariantCulture),
            FuelQty7 = double.Parse(args[6], CultureInfo.InvariantCulture),
            FuelQty8 = double.Parse(args[7], CultureInfo.InvariantCulture)
        };
        EnviroData.data.IsDark = int.Parse(args[8]);
        MiscData.data.Simulator = args[9];
        MiscData.data.IsPowered = int.Parse(args[10]);

        FuelData.write();
        EnviroData.write();
        MiscData.write();
    }
}
