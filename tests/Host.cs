using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The tests share SanYingControllerInterface.Setting and Console.In, which feeds the stand-in
// controller.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: AssemblyFixture(typeof(Talrofen.Bvets.SanYingControllerInterface.Tests.TimerSetUp))]

namespace Talrofen.Bvets.SanYingControllerInterface.Tests
{
    /// <summary>
    /// Sets up the runtime's timers before the tests. The runner starts a timer on a pool thread
    /// as the process exits, and Mono aborts when the timer class is first set up that late.
    /// </summary>
    public sealed class TimerSetUp
    {
        public TimerSetUp()
        {
            System.Threading.Tasks.Task.Delay(1).Wait();
        }
    }

    /// <summary>
    /// Drives the plug-in as the host simulator does, and records the events it raises.
    /// </summary>
    internal sealed class Host : IDisposable
    {
        /// <summary>
        /// The handle code of the neutral position.
        /// </summary>
        public const int Neutral = 10;

        public readonly SanYingControllerInterface Device = new SanYingControllerInterface();

        public readonly List<string> Events = new List<string>();

        /// <summary>
        /// Load the settings of a folder (a new empty one by default) and set the train's range.
        /// </summary>
        public Host(int power = 5, int brake = 9, string folder = null)
        {
            Console.SetIn(new StringReader(string.Empty));
            Device.LeverMoved += (sender, e) => Events.Add("LeverMoved " + e.Axis + " " + e.Value);
            Device.KeyDown += (sender, e) => Events.Add("KeyDown " + e.Axis + " " + e.Value);
            Device.KeyUp += (sender, e) => Events.Add("KeyUp " + e.Axis + " " + e.Value);
            Device.Load(folder ?? NewFolder());
            Device.SetAxisRanges(new[] { new[] { -1, 1 }, new[] { 0, power }, new[] { 0, brake }, new[] { -brake, power } });
        }

        /// <summary>
        /// A new empty folder.
        /// </summary>
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sanying-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A controller state line: the Y axis, then buttons 1 to 10, where buttons 7 to 10 carry
        /// the handle code from its highest bit down.
        /// </summary>
        public static string Line(int handleCode, int y = 32768, params int[] pressedButtons)
        {
            var bytes = new int[10];
            foreach (int button in pressedButtons)
            {
                bytes[button - 1] = 128;
            }
            for (int bit = 0; bit < 4; bit++)
            {
                bytes[9 - bit] = (handleCode >> bit & 1) * 128;
            }
            return y + " " + string.Join(" ", bytes);
        }

        /// <summary>
        /// Give the stand-in controller one state and tick once.
        /// </summary>
        public void Tick(string line)
        {
            Console.SetIn(new StringReader(line + "\n"));
            Device.Tick();
        }

        /// <summary>
        /// Tick once on each handle code and clear the events before.
        /// </summary>
        public void Codes(params int[] handleCodes)
        {
            Events.Clear();
            foreach (int code in handleCodes)
            {
                Tick(Line(code));
            }
        }

        /// <summary>
        /// The values of the events on the single handle's axis.
        /// </summary>
        public int[] Handle()
        {
            return Events.Where(e => e.StartsWith("LeverMoved 3 ")).Select(e => int.Parse(e.Substring(13))).ToArray();
        }

        public void Dispose()
        {
            Device.Dispose();
        }
    }
}
