using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Talrofen.Bvets.SanYingControllerInterface.Tests
{
    /// <summary>
    /// The plug-in as the host drives it: Load, SetAxisRanges, Tick on the stand-in controller's
    /// states, and Dispose.
    /// </summary>
    public class ControllerTests
    {
        [Fact]
        public void LoadGivesDefaultsForMissingOrBrokenSettings()
        {
            using (var host = new Host())
            {
                Assert.Equal(PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed, SanYingControllerInterface.Setting.PreferenceOption);
                Assert.Equal(new[] { -2, 5 }, SanYingControllerInterface.Setting.Button6);
            }
            string folder = Host.NewFolder();
            // The file is cut off in the middle of an element. Load must fall back to the defaults
            // rather than fail.
            File.WriteAllText(Path.Combine(folder, "Talrofen.SanYingControllerInterface.xml"), "<Settings><PreferenceOption>");
            using (var host = new Host(folder: folder))
            {
                Assert.Equal(PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed, SanYingControllerInterface.Setting.PreferenceOption);
                Assert.Equal(new[] { -2, 0 }, SanYingControllerInterface.Setting.Button1);
            }
        }

        [Fact]
        public void TickFindsControllerLateAndAfterItWasLost()
        {
            using (var host = new Host())
            {
                // No input has arrived yet, so no controller is found and nothing is reported.
                host.Device.Tick();
                Assert.Empty(host.Events);

                host.Tick(Host.Line(9));
                Assert.Equal(new[] { -1 }, host.Handle());

                // Input has ended: the controller is lost, and no controller is listed.
                host.Events.Clear();
                host.Device.Tick();
                host.Device.Tick();
                Assert.Empty(host.Events);

                // The controller is found again on the next line of input. Code 8 gives brake -2.
                host.Tick(Host.Line(8));
                Assert.Equal(new[] { -2 }, host.Handle());
            }
        }

        [Fact]
        public void SetAxisRangesTakesTheHandleAxisAndKeepsItWhenMissing()
        {
            using (var host = new Host(8, 13))
            {
                host.Codes(1);
                // With brake 13 set up, code 1 gives the last notch, -13.
                Assert.Equal(new[] { -13 }, host.Handle());

                // After these ranges, code 1 still gives -13, so the brake range set up at the
                // start is kept.
                host.Device.SetAxisRanges(new[] { new[] { -1, 1 }, new[] { 0, 4 }, new[] { 0, 7 } });
                host.Codes(Host.Neutral, 1);
                Assert.Equal(new[] { 0, -13 }, host.Handle());
            }
        }

        [Fact]
        public void BrakeNotchesFollowTheHandle()
        {
            using (var host = new Host())
            {
                host.Codes(9, 8, 7, 6, 5, 4, 3, 2, 1, Host.Neutral);
                Assert.Equal(new[] { -1, -2, -3, -4, -5, -6, -7, -8, -9, 0 }, host.Handle());
            }
        }

        [Fact]
        public void PowerNotchesFollowTheHandle()
        {
            using (var host = new Host())
            {
                host.Codes(11, 12, 13, 14, 15, 14, Host.Neutral);
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 4, 0 }, host.Handle());
            }
        }

        [Fact]
        public void PowerIsHeldBackWhileTheBrakeIsApplied()
        {
            using (var host = new Host())
            {
                // Code 12 comes while brake 1 is still applied, so no power notch is reported.
                host.Codes(9, 12);
                Assert.Equal(new[] { -1 }, host.Handle());

                host.Codes(Host.Neutral);
                Assert.Equal(new[] { 0, 0 }, host.Handle());
            }
        }

        [Fact]
        public void CodeFifteenHoldsTheCodeBeforeOnlyAfterTheTransitCodes()
        {
            foreach (int held in new[] { 7, 8, 9, 11, 12 })
            {
                using (var host = new Host())
                {
                    host.Codes(held);
                    host.Codes(15, 15);
                    Assert.Empty(host.Handle());
                }
            }
            using (var host = new Host())
            {
                // From 13, code 15 gives notch 5. After each code in the list above, two 15s
                // change no notch.
                host.Codes(13, 15);
                Assert.Equal(new[] { 3, 5 }, host.Handle());
            }
        }

        /// <summary>
        /// Each rule on a train with more notches than the controller (P8, B13 with emergency) and
        /// on one with fewer (P3, B5): the notch of handle codes 9 down to 1 (brake -1 to -9) and
        /// 11 up to 15 (power 1 to 5), each reached from neutral.
        /// </summary>
        [Theory]
        [InlineData(PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed, 8, 13, new[] { -1, -3, -4, -6, -7, -9, -10, -12, -13 }, new[] { 1, 3, 5, 6, 8 })]
        [InlineData(PreferenceOptionEnum.FixedMaxMinNotchesAllocExceed, 3, 5, new[] { -1, -2, -3, -4, -4, -4, -4, -4, -5 }, new[] { 1, 2, 3, 3, 3 })]
        [InlineData(PreferenceOptionEnum.FixedMaxMinNotchesAlloc, 8, 13, new[] { -1, -3, -4, -6, -7, -9, -10, -12, -13 }, new[] { 1, 3, 5, 6, 8 })]
        [InlineData(PreferenceOptionEnum.FixedMaxMinNotchesAlloc, 3, 5, new[] { -1, -1, -2, -2, -3, -3, -4, -4, -5 }, new[] { 1, 2, 2, 3, 3 })]
        [InlineData(PreferenceOptionEnum.FixedMaxNotchesAllocExceed, 8, 13, new[] { -2, -3, -5, -6, -8, -9, -11, -12, -13 }, new[] { 2, 3, 5, 6, 8 })]
        [InlineData(PreferenceOptionEnum.FixedMaxNotchesAllocExceed, 3, 5, new[] { -1, -2, -3, -4, -4, -4, -4, -4, -5 }, new[] { 1, 2, 3, 3, 3 })]
        [InlineData(PreferenceOptionEnum.FixedMaxNotchesAlloc, 8, 13, new[] { -2, -3, -5, -6, -8, -9, -11, -12, -13 }, new[] { 2, 3, 5, 6, 8 })]
        [InlineData(PreferenceOptionEnum.FixedMaxNotchesAlloc, 3, 5, new[] { -1, -1, -2, -2, -3, -3, -4, -4, -5 }, new[] { 1, 1, 2, 2, 3 })]
        [InlineData(PreferenceOptionEnum.NoFixedNotch, 8, 13, new[] { -1, -2, -3, -4, -5, -6, -7, -8, -9 }, new[] { 1, 2, 3, 4, 5 })]
        [InlineData(PreferenceOptionEnum.NoFixedNotch, 3, 5, new[] { -1, -2, -3, -4, -5, -5, -5, -5, -5 }, new[] { 1, 2, 3, 3, 3 })]
        public void RulesMapControllerNotchesOntoTheTrain(PreferenceOptionEnum rule, int power, int brake, int[] brakeNotches, int[] powerNotches)
        {
            using (var host = new Host(power, brake))
            {
                SanYingControllerInterface.Setting.PreferenceOption = rule;
                Func<int, int> notchOf = code =>
                {
                    // Each code is reached from neutral so that its notch does not depend on the
                    // code before it. Last takes the notch that follows neutral's report.
                    host.Codes(Host.Neutral, code);
                    return host.Handle().Last();
                };
                Assert.Equal(brakeNotches, new[] { 9, 8, 7, 6, 5, 4, 3, 2, 1 }.Select(notchOf).ToArray());
                Assert.Equal(powerNotches, new[] { 11, 12, 13, 14, 15 }.Select(notchOf).ToArray());
            }
        }

        [Fact]
        public void ReverserFollowsTheYAxis()
        {
            using (var host = new Host())
            {
                // Y at 0 gives reverser 1, 65535 gives -1, and the centre value 32768 gives 0.
                host.Tick(Host.Line(Host.Neutral, 0));
                host.Tick(Host.Line(Host.Neutral, 65535));
                host.Tick(Host.Line(Host.Neutral, 32768));
                Assert.Equal(new[] { "LeverMoved 0 1", "LeverMoved 0 -1", "LeverMoved 0 0" }, host.Events);
            }
        }

        [Fact]
        public void ButtonsSendTheirKeysFromTheSettingsOncePerPressAndRelease()
        {
            string folder = Host.NewFolder();
            // Only Button1 and Button6 are set in the file. Button2 keeps its default of -2, 1.
            File.WriteAllText(Path.Combine(folder, "Talrofen.SanYingControllerInterface.xml"),
                "<Settings><Button1><int>-1</int><int>7</int></Button1><Button6><int>-3</int><int>15</int></Button6></Settings>");
            using (var host = new Host(folder: folder))
            {
                host.Tick(Host.Line(Host.Neutral, 32768, 1));
                // A button held over a second tick sends no second KeyDown.
                host.Tick(Host.Line(Host.Neutral, 32768, 1));
                // Switching to button 6 releases button 1's key before pressing button 6's key.
                host.Tick(Host.Line(Host.Neutral, 32768, 6));
                host.Tick(Host.Line(Host.Neutral));
                host.Tick(Host.Line(Host.Neutral, 32768, 2));
                Assert.Equal(new[] { "KeyDown -1 7", "KeyUp -1 7", "KeyDown -3 15", "KeyUp -3 15", "KeyDown -2 1" },
                    host.Events.Where(e => e.StartsWith("Key")));
            }
        }

        [Fact]
        public void DisposeSavesTheSettingsThatTheNextLoadReads()
        {
            string folder = Host.NewFolder();
            using (var host = new Host(folder: folder))
            {
                SanYingControllerInterface.Setting.PreferenceOption = PreferenceOptionEnum.NoFixedNotch;
                SanYingControllerInterface.Setting.Button3 = new[] { -3, 9 };
            }
            // Dispose clears the setting, so the next Host has to read it back from the file.
            Assert.Null(SanYingControllerInterface.Setting);
            using (var host = new Host(folder: folder))
            {
                Assert.Equal(PreferenceOptionEnum.NoFixedNotch, SanYingControllerInterface.Setting.PreferenceOption);
                Assert.Equal(new[] { -3, 9 }, SanYingControllerInterface.Setting.Button3);
                // Button4 was never changed and is read back with its default of -2, 3.
                Assert.Equal(new[] { -2, 3 }, SanYingControllerInterface.Setting.Button4);
            }
        }
    }
}
