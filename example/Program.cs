using System;
using Mackoy.Bvets;

namespace Talrofen.Bvets.SanYingControllerInterface.Example
{
    /// <summary>
    /// Does the host simulator's part: loads the plug-in, gives it the train's ranges, ticks it
    /// while the stand-in controller has input, and writes each event it raises.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Arguments: the settings folder, the train's power notch count, its brake notch count
        /// counting the emergency notch, and optionally "configure".
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: Example.exe <settings folder> <power notches> <brake notches> [configure]");
                return 2;
            }
            int power = int.Parse(args[1]);
            int brake = int.Parse(args[2]);

            IInputDevice device = new SanYingControllerInterface();
            device.LeverMoved += (sender, e) => Console.WriteLine("LeverMoved {0} {1}", e.Axis, e.Value);
            device.KeyDown += (sender, e) => Console.WriteLine("KeyDown {0} {1}", e.Axis, e.Value);
            device.KeyUp += (sender, e) => Console.WriteLine("KeyUp {0} {1}", e.Axis, e.Value);

            device.Load(args[0]);
            // Reverser, power, brake and the single handle, one [min, max] an axis.
            device.SetAxisRanges(new[] { new[] { -1, 1 }, new[] { 0, power }, new[] { 0, brake }, new[] { -brake, power } });
            if (args.Length > 3 && args[3] == "configure")
            {
                device.Configure(null);
            }

            while (Console.In.Peek() >= 0)
            {
                device.Tick();
            }
            device.Dispose();
            return 0;
        }
    }
}
