// Stand-in for the host simulator's input-device interface (assembly Mackoy.IInputDevice). The
// simulator itself can't be had here; this holds only what the plug-in uses, so that it builds and
// a host such as the example program can drive it.
using System;
using System.Windows.Forms;

namespace Mackoy.Bvets
{
    /// <summary>
    /// Handles an input event of an input device.
    /// </summary>
    /// <param name="sender">The input device that raised the event.</param>
    /// <param name="e">The axis and its value.</param>
    public delegate void InputEventHandler(object sender, InputEventArgs e);

    /// <summary>
    /// An axis and its value: a lever's notch, or a key's code.
    /// </summary>
    public class InputEventArgs : EventArgs
    {
        /// <summary>
        /// Create the event data.
        /// </summary>
        /// <param name="axis">The axis.</param>
        /// <param name="value">The notch or key code.</param>
        public InputEventArgs(int axis, int value)
        {
            Axis = axis;
            Value = value;
        }

        /// <summary>
        /// The axis.
        /// </summary>
        public int Axis { get; private set; }

        /// <summary>
        /// The notch or key code.
        /// </summary>
        public int Value { get; private set; }
    }

    /// <summary>
    /// An input device that the host loads, configures and polls.
    /// </summary>
    public interface IInputDevice : IDisposable
    {
        /// <summary>
        /// A lever moved to a new notch.
        /// </summary>
        event InputEventHandler LeverMoved;

        /// <summary>
        /// A key was pressed.
        /// </summary>
        event InputEventHandler KeyDown;

        /// <summary>
        /// A key was released.
        /// </summary>
        event InputEventHandler KeyUp;

        /// <summary>
        /// Load the device's settings.
        /// </summary>
        /// <param name="settingsPath">The folder holding the settings.</param>
        void Load(string settingsPath);

        /// <summary>
        /// Set the train's [min, max] range of each axis.
        /// </summary>
        /// <param name="ranges">One [min, max] pair an axis.</param>
        void SetAxisRanges(int[][] ranges);

        /// <summary>
        /// Poll the device once a frame.
        /// </summary>
        void Tick();

        /// <summary>
        /// Show the device's settings dialog.
        /// </summary>
        /// <param name="owner">The parent window.</param>
        void Configure(IWin32Window owner);
    }
}
