/*
 * Reads a DirectInput game controller on every Tick and turns its state into lever and key events
 * for the caller. Buttons 6 to 9 form a four-bit handle code. That code is looked up in the brake
 * and power notch lists, then rescaled to the train's notch limits according to
 * Settings.PreferenceOption. The Y axis drives the reverser, and buttons 0 to 5 become KeyDown and
 * KeyUp pairs. Load must run before Tick, because Tick reads the static Setting that Load fills;
 * the train limits stay 0 until SetAxisRanges is called. Dispose releases the device and writes
 * Setting back to its XML file.
 */
using System;
using Mackoy.Bvets;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;

namespace Talrofen.Bvets.SanYingControllerInterface
{
    /// <summary>
    /// Implements the Mackoy.Bvets IInputDevice contract. A missing or lost controller is not an
    /// error, because Tick simply looks for one again on its next call.
    /// </summary>
    public class SanYingControllerInterface : IInputDevice
    {
        // for Microsoft.DirectX.DirectInput
        private IntPtr windowHandle = IntPtr.Zero;

        // Settings.
        public static Settings Setting = null;

        #region Member variables and properties

        // Current control values.
        private int currentPowerNotch = 0; // Power notch
        /// <summary>
        /// Last brake notch stored; besides change detection it gates power events, which are
        /// raised only while this is 0.
        /// </summary>
        private int currentBrakeNotch = 0; // Brake notch
        //Custom button assign secition
        private int currentButton1 = 0;
		/// <summary>
		/// Button latches: each of currentButton1 to currentButton6 is 1 while its button is held,
		/// so exactly one KeyDown and one KeyUp are raised per press.
		/// </summary>
		private int currentButton2 = 0;
		private int currentButton3 = 0;
		private int currentButton4 = 0;
		private int currentButton5 = 0;
		private int currentButton6 = 0;

        // Constant for controller-defined notches
        public const int ControllerMaxPowerNotch = 5;
        /// <summary>
        /// Brake notches are negative: -1 to -8 are the controller's service positions and -9 its
        /// emergency position, matching the brake notch list.
        /// </summary>
        public const int ControllerMaxSvcBrakeNotch = -8;
        public const int ControllerEmgBrakeNotch = -9;

        // Handle command read at the previous tick.
        int previousHandleCommand;

        // Train spec
        private int trainMaxPowerNotch;
        /// <summary>
        /// Both limits come from axis 3 in SetAxisRanges, and the brake limit is compared against
        /// negative notch values. Both stay 0 until that call, so under NoFixedNotch every notch is
        /// clamped to 0 until then.
        /// </summary>
        private int trainMaxBrakeNotch;

        // Controller device and its state.
        private Device device;
        /// <summary>
        /// Snapshot taken by the last successful Poll; it is read only within the same Tick.
        /// </summary>
        private JoystickState state;

        // Series of notches
        List<NotchDefinition> PowerNotchList;
        /// <summary>
        /// Tick picks the first entry whose half-open range LowerBound &lt;= code &lt; UpperBound
        /// holds the handle code. A code matched by no entry leaves that lever unreported for the
        /// tick.
        /// </summary>
        List<NotchDefinition> BrakeNotchList;

        #endregion

        #region Member functions

        /// <summary>
        /// Create the notch definitions of the controller.
        /// </summary>
        public SanYingControllerInterface()
        {
            // Power notches
            PowerNotchList = new List<NotchDefinition>
            {
                new NotchDefinition(0, 10, 11),
                new NotchDefinition(1, 11, 12),
                new NotchDefinition(2, 12, 13),
                new NotchDefinition(3, 13, 14),
                new NotchDefinition(4, 14, 15),
                new NotchDefinition(5, 15, 16)
            };

            // Brake notches
            BrakeNotchList = new List<NotchDefinition>
            {
                new NotchDefinition(0, 10, 11),
                new NotchDefinition(-1, 9, 10),
                new NotchDefinition(-2, 8, 9),
                new NotchDefinition(-3, 7, 8),
                new NotchDefinition(-4, 6, 7),
                new NotchDefinition(-5, 5, 6),
                new NotchDefinition(-6, 4, 5),
                new NotchDefinition(-7, 3, 4),
                new NotchDefinition(-8, 2, 3),
                new NotchDefinition(-9, 1, 2)
            };
        }

        /// <summary>
        /// Load needed configuration data
        /// </summary>
        /// <param name="settingsPath">Controller setting path to read saved data</param>
        public void Load(string settingsPath)
        {
            // Open settings.
            Setting = Settings.LoadFromXml(settingsPath);

			// Get controller
			GetController();
        }

        /// <summary>
        /// Takes the first attached game controller that passes the identity filter, sets it up and
        /// acquires it, and disposes each rejected candidate. If none passes, device stays null and
        /// Tick calls this again next time.
        /// </summary>
        private void GetController()
        {
            var devices = Manager.GetDevices(DeviceClass.GameControl, EnumDevicesFlags.AttachedOnly);

            if (devices != null)
            {
                foreach (DeviceInstance instance in devices)
                {
                    device = new Device(instance.InstanceGuid);

                    // A device is rejected when either identity check matches; both values must
                    // differ for it to be used.
                    if (device.Properties != null && device.Properties.VendorIdentityProductId != 199396 && device.Properties.TypeName != "VID_0AE4&PID_0003")
                    {
                        // Background lets input be read while another window has focus;
                        // NonExclusive leaves the device usable by other programs.
                        device.SetCooperativeLevel(this.windowHandle, CooperativeLevelFlags.NonExclusive | CooperativeLevelFlags.Background);
                        device.SetDataFormat(DeviceDataFormat.Joystick);
                        device.Acquire();
                        return;
                    }
                    else { device.Dispose(); device = null; }
                }
            }
        }

        /// <summary>
        /// Set ranges for all axes
        /// </summary>
        /// <param name="ranges"></param>
        public void SetAxisRanges(int[][] ranges)
        {
            // Only axis 3 is read, the same index the notch events are sent on; if it is absent or
            // has fewer than two values, the earlier limits remain. For example, ranges[3] = {-8,
            // 4} gives a brake limit of -8 and a power limit of 4.
            if (ranges.Length >= 4 && ranges[3].Length >= 2)
            {
                this.trainMaxPowerNotch = ranges[3][1];
                this.trainMaxBrakeNotch = ranges[3][0];
            }
        }

        /// <summary>
        /// Save current control values.
        /// </summary>
        private void OnPowerNotchMoved(int axis, int inputPowerNotch)
        {
            // Power positions are 0 or above; any negative input is treated as 0 before rescaling.
            if (inputPowerNotch < 0)
            {
                inputPowerNotch = 0;
            }
            switch (Setting.PreferenceOption)
            {
                case PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed:
                    // Fixed Maximum and Minimum Notches, Allocation of Notches with Number over 8
                    if (inputPowerNotch > 0 && inputPowerNotch <= ControllerMaxPowerNotch)
                    {
                        if (trainMaxPowerNotch > ControllerMaxPowerNotch)
                        {
                            // Linear map that keeps notch 1 at 1 and puts controller notch 5 at
                            // the train maximum, rounding halves away from zero. With
                            // trainMaxPowerNotch = 8, controller notches 1 to 5 become 1, 3, 5, 6,
                            // 8; for notch 3, 7/4*2 = 3.5 rounds to 4, plus 1 gives 5.
                            inputPowerNotch = (int)Math.Round(((double)(this.trainMaxPowerNotch - 1)) / (ControllerMaxPowerNotch - 1) * (inputPowerNotch - 1), MidpointRounding.AwayFromZero) + 1;
                        }
                        else
                        {
                            // A train with 5 or fewer notches keeps one-to-one positions capped at
                            // its maximum, so with a maximum of 4, controller notch 5 gives 4.
                            inputPowerNotch = Math.Min(trainMaxPowerNotch, inputPowerNotch);
                        }
                    }
                    else if (inputPowerNotch == 0)
                    {
                        inputPowerNotch = 0;
                    }
                    break;
                case PreferenceOptionEnum.FixedMaxMinNotchesAlloc:
                    // Fixed Maximum and Minimum Notches, Allocation of Notches with Number under 8
                    if (inputPowerNotch > 0 && inputPowerNotch <= ControllerMaxPowerNotch)
                    {
                        // Same map as above, but also used for small trains, where several
                        // controller notches share one train notch: with a maximum of 4, notches 1
                        // to 5 become 1, 2, 3, 3, 4.
                        inputPowerNotch = (int)Math.Round(((double)(this.trainMaxPowerNotch - 1)) / (ControllerMaxPowerNotch - 1) * (inputPowerNotch - 1), MidpointRounding.AwayFromZero) + 1;
                    }
                    else if (inputPowerNotch == 0)
                    {
                        inputPowerNotch = 0;
                    }
                    break;
                case PreferenceOptionEnum.FixedMaxNotchesAllocExceed:
                    // Fixed Maximum Notches, Allocation of Notches with Number over 8
                    if (trainMaxPowerNotch > ControllerMaxPowerNotch)
                    {
                        // Proportional map anchored at 0 rather than 1. With a maximum of 8,
                        // notches 1 to 5 become 2, 3, 5, 6, 8 (1.6, 3.2, 4.8, 6.4 and 8, rounded);
                        // notch 0 stays 0.
                        inputPowerNotch = (int)Math.Round(((double)(this.trainMaxPowerNotch)) / ControllerMaxPowerNotch * (inputPowerNotch), MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        inputPowerNotch = Math.Min(trainMaxPowerNotch, inputPowerNotch);
                    }
                    break;
                // Applies the proportional map whatever the train size: with a maximum of 4,
                // notches 1 to 5 become 1, 2, 2, 3, 4.
                case PreferenceOptionEnum.FixedMaxNotchesAlloc:
                    // Fixed Maximum Notches, Allocation of Notches with Number under 8
                    inputPowerNotch = (int)Math.Round(((double)(this.trainMaxPowerNotch)) / ControllerMaxPowerNotch * (inputPowerNotch), MidpointRounding.AwayFromZero);
                    break;
                // One-to-one positions capped at the train maximum; this is also the fallback for
                // any unlisted option value.
                case PreferenceOptionEnum.NoFixedNotch:
                default:
                    // No Fixed Notch
                    inputPowerNotch = Math.Min(trainMaxPowerNotch, inputPowerNotch);
                    break;
            }
            // The stored notch is updated even when no event is raised. A power change made while
            // the brake is applied is therefore recorded silently and is not re-sent when the
            // brake returns to 0.
            if (inputPowerNotch != currentPowerNotch)
            {
                currentPowerNotch = inputPowerNotch;
                if (null != this.LeverMoved)
                {
                    if (currentBrakeNotch == 0)
                    {
                        LeverMoved(this, new InputEventArgs(axis, inputPowerNotch));
                    }
                }
            }
        }

        /// <summary>
        /// Save current control values.
        /// </summary>
        private void OnBrakeNotchMoved(int axis, int inputBrakeNotch)
        {
            // Brake positions are 0 or below; positive input becomes 0.
            if (inputBrakeNotch > 0)
            {
                inputBrakeNotch = 0;
            }
            switch (Setting.PreferenceOption)
            {
                case PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed:
                    // Fixed Maximum and Minimum Notches, Allocation of Notches with Number over 8
                    if (inputBrakeNotch >= ControllerMaxSvcBrakeNotch && inputBrakeNotch < 0)
                    {
                        // Stretching applies only when the train limit is below -9. The service
                        // range -1 to -8 then maps onto -1 to trainMaxBrakeNotch+1, leaving the
                        // limit itself for the emergency position.
                        if (trainMaxBrakeNotch < ControllerEmgBrakeNotch)
                        {
							// With trainMaxBrakeNotch = -10 the factor is -8/-7, and controller
							// notches -1 to -8 become -1, -2, -3, -4, -6, -7, -8, -9. For -5:
							// -4.57 rounds to -5, minus 1 gives -6.
							inputBrakeNotch = (int)Math.Round(((double)(this.trainMaxBrakeNotch + 2)) / (ControllerMaxSvcBrakeNotch + 1) * (inputBrakeNotch + 1), MidpointRounding.AwayFromZero) - 1;
                        }
                        else
                        {
                            // Otherwise positions stay one-to-one but never reach the train limit:
                            // with a limit of -6, controller notch -8 gives -5.
                            inputBrakeNotch = Math.Max(trainMaxBrakeNotch + 1, inputBrakeNotch);
                        }
                    }
                    else if (inputBrakeNotch == 0)
                    {
                        inputBrakeNotch = 0;
                    }
                    else
                    {
                        // Input below -8, which from the brake list is -9, goes straight to the
                        // train limit.
                        inputBrakeNotch = trainMaxBrakeNotch;
                    }
                    break;
                case PreferenceOptionEnum.FixedMaxMinNotchesAlloc:
                    // Fixed Maximum and Minimum Notches, Allocation of Notches with Number under 8
                    if (inputBrakeNotch >= ControllerMaxSvcBrakeNotch && inputBrakeNotch < 0)
                    {
						// Used for any train size, so small trains share notches: with a limit of
						// -5, controller notches -1 to -8 become -1, -1, -2, -2, -3, -3, -4, -4,
						// and -9 gives -5.
						inputBrakeNotch = (int)Math.Round(((double)(this.trainMaxBrakeNotch + 2)) / (ControllerMaxSvcBrakeNotch + 1) * (inputBrakeNotch + 1), MidpointRounding.AwayFromZero) - 1;
                    }
                    else if (inputBrakeNotch == 0)
                    {
                        inputBrakeNotch = 0;
                    }
                    else
                    {
                        inputBrakeNotch = trainMaxBrakeNotch;
                    }
                    break;
                case PreferenceOptionEnum.FixedMaxNotchesAllocExceed:
                    // Fixed Maximum Notches, Allocation of Notches with Number over 8
                    if (inputBrakeNotch >= ControllerMaxSvcBrakeNotch)
                    {
                        if (trainMaxBrakeNotch < ControllerEmgBrakeNotch)
                        {
							// Proportional map anchored at 0 with factor (limit+1)/-8, so -8 lands
							// one above the limit and 0 stays 0. With a limit of -10, notches -1
							// to -8 become -1, -2, -3, -5, -6, -7, -8, -9; -4 gives -4.5, which
							// rounds away from zero.
							inputBrakeNotch = (int)Math.Round(((double)(this.trainMaxBrakeNotch + 1)) / ControllerMaxSvcBrakeNotch * inputBrakeNotch, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            inputBrakeNotch = Math.Max(trainMaxBrakeNotch + 1, inputBrakeNotch);
                        }
                    }
                    else
                    {
                        // Input below -8 maps to the train limit here and in the next option.
                        inputBrakeNotch = trainMaxBrakeNotch;
                    }
                    break;
                case PreferenceOptionEnum.FixedMaxNotchesAlloc:
                    // Fixed Maximum Notches, Allocation of Notches with Number under 8
                    if (inputBrakeNotch >= ControllerMaxSvcBrakeNotch)
                    {
						// Applied at every train size: with a limit of -5 the factor is 0.5, and
						// notches -1 to -8 become -1, -1, -2, -2, -3, -3, -4, -4.
						inputBrakeNotch = (int)Math.Round(((double)(this.trainMaxBrakeNotch + 1)) / ControllerMaxSvcBrakeNotch * inputBrakeNotch, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        inputBrakeNotch = trainMaxBrakeNotch;
                    }
                    break;
                // One-to-one positions clamped so none passes the train limit; this is also the
                // fallback for unlisted options.
                case PreferenceOptionEnum.NoFixedNotch:
                default:
                    // No Fixed Notch
                    inputBrakeNotch = Math.Max(trainMaxBrakeNotch, inputBrakeNotch);
                    break;
            }
            // Unlike power, every brake change is raised at once, whatever the power notch.
            if (inputBrakeNotch != currentBrakeNotch)
            {
                currentBrakeNotch = inputBrakeNotch;
                if (null != this.LeverMoved)
                {
                    LeverMoved(this, new InputEventArgs(axis, inputBrakeNotch));
                }
            }
        }

        /// <summary>
        /// Save current control values.
        /// </summary>
        void OnKeyDown(int axis, int keyCode)
        {
            if (null != this.KeyDown)
            {
                KeyDown(this, new InputEventArgs(axis, keyCode));
            }
        }

        /// <summary>
        /// Save current control values.
        /// </summary>
        void OnKeyUp(int axis, int keyCode)
        {
            if (null != this.KeyUp)
            {
                KeyUp(this, new InputEventArgs(axis, keyCode));
            }
        }

        /// <summary>
        /// Send value to host from all 9 components on this controller.
        /// </summary>
        public void Tick()
        {
			// A missing device is looked for again on every Tick, and nothing is reported until
			// one is found.
			if(this.device == null)
			{
				GetController();
				if (this.device == null) { return; }
			}
            // If polling or reading the state throws, the device is disposed and dropped, so the
            // next Tick searches again.
            try
            {
                device.Poll();
                state = device.CurrentJoystickState;
            }
            catch (Exception) { device.Dispose(); device = null; return; }
            // GetButtons returns one byte per button; DirectInput sets the high bit, 128, while a
            // button is pressed.
            byte[] buttonstates = state.GetButtons();

            // 各ハンドルの判定
            int handleCommand = buttonstates[9] / 128 + (buttonstates[8] * 2) / 128 + (buttonstates[7] * 4) / 128 + (buttonstates[6] * 8) / 128;
            // handleCommand reads buttons 9, 8, 7 and 6 as bits of weight 1, 2, 4 and 8: a byte of
            // 128 adds its weight and 0 adds none, so buttons 6 and 8 pressed give 8 + 2 = 10. A
            // reading of 15 right after code 7, 8, 9, 11 or 12 is replaced by that previous code,
            // so 15 counts only when reached from another code.
            if (handleCommand == 15)
            {
                if (previousHandleCommand == 7 || previousHandleCommand == 8 || previousHandleCommand == 9 || previousHandleCommand == 11 || previousHandleCommand == 12)
                {
                    handleCommand = previousHandleCommand;
                }
            }
            // The value stored is the one after substitution, so a run of 15 readings keeps
            // holding the earlier code.
            previousHandleCommand = handleCommand;

            // 制動弁
            NotchDefinition brakeNotchDefinition = BrakeNotchList.Find(
                delegate(NotchDefinition x) { return x.LowerBound <= handleCommand && x.UpperBound > handleCommand; });
            // Brake is handled before power so that the power handler's brake-is-zero check sees
            // this tick's brake notch.
            if (brakeNotchDefinition != null)
            {
                // Both levers are reported on axis 3, the axis whose range SetAxisRanges reads.
                this.OnBrakeNotchMoved(3, brakeNotchDefinition.Notch);
            }

            // 力行弁
            NotchDefinition powerNotchDefinition = PowerNotchList.Find(
                delegate(NotchDefinition x) { return x.LowerBound <= handleCommand && x.UpperBound > handleCommand; });
            if (powerNotchDefinition != null)
            {
                this.OnPowerNotchMoved(3, powerNotchDefinition.Notch);
            }

            // 逆転機
            if ((state.Y - 32768) < -30000)
            {
                // Y is compared with 32768, the centre of DirectInput's default 0 to 65535 axis
                // range. Below 2768 gives reverser 1, above 62768 gives -1, and anything else
                // gives 0. Unlike the levers, the reverser is sent on axis 0 every tick, not only
                // on change.
                OnReverserNotchMoved(0, 1);
            }
            else if ((state.Y - 32768) > 30000)
            {
                OnReverserNotchMoved(0, -1);
            }
            else
            {
                OnReverserNotchMoved(0, 0);
            }
			
            //ボタン設定
			// Edge detection: KeyDown fires once per press and KeyUp once per release. Byte values
			// other than 0 or 128 are ignored.
			switch ((ButtonEvent)buttonstates[0])
			{
				case ButtonEvent.Pressed:
					if (currentButton1 == 0)
					{
						currentButton1 = 1;
						// Setting.Button1[0] goes out as the event's axis and [1] as its key code;
						// with the Settings defaults that is -2 and 0.
						this.OnKeyDown(Setting.Button1[0],Setting.Button1[1]);
					}
					break;
				case ButtonEvent.Released:
					if (currentButton1 == 1)
					{
						currentButton1 = 0;
						this.OnKeyUp(Setting.Button1[0],Setting.Button1[1]);
					}
					break;
				default:
					break;
			}


			// Buttons 1 to 5 repeat the same latch logic using currentButton2 to currentButton6
			// and Setting.Button2 to Button6.
			switch ((ButtonEvent)buttonstates[1])
			{
				case ButtonEvent.Pressed:
					if (currentButton2 == 0)
					{
						currentButton2 = 1;
						this.OnKeyDown(Setting.Button2[0],Setting.Button2[1]);
					}
					break;
				case ButtonEvent.Released:
					if (currentButton2 == 1)
					{
						currentButton2 = 0;
						this.OnKeyUp(Setting.Button2[0],Setting.Button2[1]);
					}
					break;
				default:
					break;
			}
			switch ((ButtonEvent)buttonstates[2])
			{
				case ButtonEvent.Pressed:
					if (currentButton3 == 0)
					{
						currentButton3 = 1;
						this.OnKeyDown(Setting.Button3[0],Setting.Button3[1]);
					}
					break;
				case ButtonEvent.Released:
					if (currentButton3 == 1)
					{
						currentButton3 = 0;
						this.OnKeyUp(Setting.Button3[0],Setting.Button3[1]);
					}
					break;
				default:
					break;
			}

			switch ((ButtonEvent)buttonstates[3])
			{
				case ButtonEvent.Pressed:
					if (currentButton4 == 0)
					{
						currentButton4 = 1;
						this.OnKeyDown(Setting.Button4[0],Setting.Button4[1]);
					}
					break;
				case ButtonEvent.Released:
					if (currentButton4 == 1)
					{
						currentButton4 = 0;
						this.OnKeyUp(Setting.Button4[0],Setting.Button4[1]);
					}
					break;
				default:
					break;
			}

			switch ((ButtonEvent)buttonstates[4])
			{
				case ButtonEvent.Pressed:
					if (currentButton5 == 0)
					{
						currentButton5 = 1;
						this.OnKeyDown(Setting.Button5[0],Setting.Button5[1]);
					}
					break;
				case ButtonEvent.Released:
					if (currentButton5 == 1)
					{
						currentButton5 = 0;
						this.OnKeyUp(Setting.Button5[0],Setting.Button5[1]);
					}
					break;
				default:
					break;
			}

			switch ((ButtonEvent)buttonstates[5])
			{
				case ButtonEvent.Pressed:
					if (currentButton6 == 0)
					{
						currentButton6 = 1;
						this.OnKeyDown(Setting.Button6[0],Setting.Button6[1]);
					}
					break;
				case ButtonEvent.Released:
					if (currentButton6 == 1)
					{
						currentButton6 = 0;
						this.OnKeyUp(Setting.Button6[0],Setting.Button6[1]);
					}
					break;
				default:
					break;
			}
        }

        /// <summary>
        /// Show configuration form (if available).
        /// </summary>
        /// <param name="owner">Parent form.</param>
        public void Configure(IWin32Window owner)
        {
            using (ConfigForm form = new ConfigForm())
            {
                form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Immediately end all activities.
        /// </summary>
        public void Dispose()
        {
            if (this.device != null)
            {
                device.Unacquire();
                device.Dispose();
            }
            if (this.windowHandle != IntPtr.Zero)
            {
                this.windowHandle = System.IntPtr.Zero;
            }
            // Setting is static, so every instance shares it. It is written back to the directory
            // given to Load and then cleared.
            if (Setting != null)
            {
                Setting.SaveToXml();
                Setting = null;
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// Generates the event that informs the game system that the reverser has moved.
        /// </summary>
        /// <param name="notch">Reverser position.</param>
        private void OnReverserNotchMoved(int axis, int notch)
        {
            // Raised on every call from Tick, so the reverser position is repeated each tick.
            LeverMoved(this, new InputEventArgs(axis, notch));
        }

        /// <summary>
        /// If there is something that receives the lever change event, pass the notch value.
        /// </summary>
        public event InputEventHandler LeverMoved;

        public event InputEventHandler KeyDown;

        public event InputEventHandler KeyUp;

        /// <summary>
        /// Values mirror the DirectInput button byte: 128 while pressed, 0 while released.
        /// </summary>
        private enum ButtonEvent
		{
			Pressed = 128,
			Released = 0
		}
        #endregion
    }
}
