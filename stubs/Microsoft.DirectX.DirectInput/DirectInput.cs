// Stand-in for Managed DirectX's DirectInput (assembly Microsoft.DirectX.DirectInput), which is
// Windows only. Its one game controller is read from standard input: each Poll reads a line of the
// Y axis (0-65535, centre 32768) and then the bytes of buttons 1, 2, 3, ... (0 released, 128
// pressed), separated by spaces. The controller is attached while standard input has a line left,
// and lost once it has ended. Only the members that the plug-in calls are here.
using System;
using System.Linq;

namespace Microsoft.DirectX.DirectInput
{
    /// <summary>
    /// The kind of device to list.
    /// </summary>
    public enum DeviceClass
    {
        GameControl = 4,
    }

    /// <summary>
    /// Which devices to list.
    /// </summary>
    public enum EnumDevicesFlags
    {
        AttachedOnly = 1,
    }

    /// <summary>
    /// How the device is shared with other programs.
    /// </summary>
    [Flags]
    public enum CooperativeLevelFlags
    {
        NonExclusive = 2,
        Background = 8,
    }

    /// <summary>
    /// The layout of the data read from the device.
    /// </summary>
    public enum DeviceDataFormat
    {
        Joystick,
    }

    /// <summary>
    /// Lists the attached devices.
    /// </summary>
    public static class Manager
    {
        /// <summary>
        /// The standard-input controller while standard input has a line left, else nothing.
        /// </summary>
        public static DeviceInstance[] GetDevices(DeviceClass deviceClass, EnumDevicesFlags flags)
        {
            if (Console.In.Peek() < 0)
            {
                return new DeviceInstance[0];
            }
            return new[] { new DeviceInstance { InstanceGuid = Device.StandardInputGuid } };
        }
    }

    /// <summary>
    /// An attached device.
    /// </summary>
    public struct DeviceInstance
    {
        /// <summary>
        /// The identity of this instance of the device.
        /// </summary>
        public Guid InstanceGuid { get; set; }
    }

    /// <summary>
    /// The identity of a device's model.
    /// </summary>
    public class DeviceProperties
    {
        /// <summary>
        /// The vendor id in the low word and the product id in the high word.
        /// </summary>
        public int VendorIdentityProductId { get; set; }

        /// <summary>
        /// The name of the device's type.
        /// </summary>
        public string TypeName { get; set; }
    }

    /// <summary>
    /// A game controller, read from standard input.
    /// </summary>
    public class Device : IDisposable
    {
        /// <summary>
        /// The instance identity of the standard-input controller.
        /// </summary>
        internal static readonly Guid StandardInputGuid = new Guid("5d6f1c3e-0b7a-4a55-9a56-2f1e8c3b7d01");

        /// <summary>
        /// Open the device of the given instance.
        /// </summary>
        public Device(Guid instanceGuid)
        {
            Properties = new DeviceProperties { VendorIdentityProductId = 0x00010001, TypeName = "Standard input controller" };
        }

        /// <summary>
        /// The identity of the device's model.
        /// </summary>
        public DeviceProperties Properties { get; private set; }

        /// <summary>
        /// The state read by the last Poll.
        /// </summary>
        public JoystickState CurrentJoystickState { get; private set; }

        public void SetCooperativeLevel(IntPtr windowHandle, CooperativeLevelFlags flags)
        {
        }

        public void SetDataFormat(DeviceDataFormat format)
        {
        }

        public void Acquire()
        {
        }

        public void Unacquire()
        {
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Read the next state line from standard input. Throws once input has ended, as for a
        /// controller that was unplugged.
        /// </summary>
        public void Poll()
        {
            string line = Console.In.ReadLine();
            if (line == null)
            {
                throw new InvalidOperationException("The controller is not attached.");
            }
            int[] values = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            var buttons = new byte[128];
            for (int i = 1; i < values.Length; i++)
            {
                buttons[i - 1] = (byte)values[i];
            }
            CurrentJoystickState = new JoystickState(values[0], buttons);
        }
    }

    /// <summary>
    /// The axes and buttons of a game controller.
    /// </summary>
    public struct JoystickState
    {
        private readonly byte[] buttons;

        internal JoystickState(int y, byte[] buttons)
        {
            Y = y;
            this.buttons = buttons;
        }

        /// <summary>
        /// The Y axis, 0-65535.
        /// </summary>
        public int Y { get; private set; }

        /// <summary>
        /// The 128 button bytes, 128 where pressed.
        /// </summary>
        public byte[] GetButtons()
        {
            return (byte[])buttons.Clone();
        }
    }
}
