/*
 * Drives the shared robot and paint controller objects by setting their properties and calling
 * SetMode, then checks what the pendant's indicators and windows show in response. Each indicator
 * sits on a form of its own and is initialized as a plug-in. Pictures are compared by the colour
 * of their first visible pixel, not by object identity. Because the controller objects are static
 * and shared by all tests, test parallelization is disabled and each test sets the state it
 * asserts on. Dispose removes every open form so that windows from one test do not reach the next.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.Base;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using DRAVEVIO.Robotics.Paint.TPU.Host;
using DRAVEVIO.Robotics.Paint.TPU.Indicators;
using DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint;
using DRAVEVIO.Robotics.Paint.TPU.Screens;
using Xunit;
using V5Controller = DRAVEVIO.Robotics.Paint.Controller.IRC5;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.Robotics.Paint.TPU.Tests
{
    public class IndicatorTests : IDisposable
    {
        /// <summary>
        /// This is the same static instance that TpuWindowBaseRobot hands out, so a State or
        /// SetMode change made here reaches anything that got the controller from GetController.
        /// </summary>
        private readonly V5Controller.Controller _robot = TpuWindowBaseRobot.GetController();
        /// <summary>
        /// Controllers keeps one paint controller per robot controller in a static dictionary.
        /// Every test, and any caller asking with the same robot controller, therefore gets this
        /// same object.
        /// </summary>
        private readonly V5Paint.Controller _paint = new V5Paint.Controllers().GetController(TpuWindowBaseRobot.GetController());

        public void Dispose()
        {
            // The forms are copied to a list first, because disposing a form takes it out of
            // OpenForms, which would change the collection while it is being enumerated.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
        }

        // the indicator on a form of its own, started as the pendant program starts it
        private static T Start<T>() where T : TpuCtrlStateBase, new()
        {
            T indicator = new T();
            Form form = new Form();
            form.Controls.Add(indicator);
            form.Show();
            ((ITpuPlugIn)indicator).Initialize(new PendantApplication());
            return indicator;
        }

        /// <summary>
        /// Scans rows from top to bottom and each row from left to right, and returns the first
        /// pixel whose alpha is not zero. A fully transparent image gives Color.Empty. Two
        /// different pictures whose first visible pixel has the same colour would count as equal.
        /// </summary>
        private static Color Mark(Image image)
        {
            // Copying into a Bitmap makes GetPixel available for any Image passed in.
            Bitmap bitmap = new Bitmap(image);
            for (int y = 0; y < bitmap.Height; y++)
            {
                for (int x = 0; x < bitmap.Width; x++)
                {
                    if (bitmap.GetPixel(x, y).A != 0)
                    {
                        return bitmap.GetPixel(x, y);
                    }
                }
            }
            return Color.Empty;
        }

        private static Color Art(string name)
        {
            // ResourceFolder is used as a plain prefix, so "OverlayError24" loads ResourceFolder +
            // "OverlayError24.gif".
            return Mark(new Bitmap(new TpuPictureBox().ResourceFolder + name + ".gif"));
        }

        // the overlays that the indicator draws, told apart by their colours, after the UI thread's queue has run
        private static void AssertOverlays(TpuPictureBox indicator, params string[] names)
        {
            Application.DoEvents();
            // The comparison is element by element and in order, so the overlay list must match
            // the names in count and sequence. Job then Play fails if the indicator holds Play
            // then Job.
            Assert.Equal(names.Select(Art), indicator.ImageListOverlays.Images.Cast<Image>().Select(Mark));
        }

        private static Form Shown<TWindow>()
        {
            Application.DoEvents();
            // Returns null when no open form has a direct child of exactly TWindow, and throws if
            // more than one form has one. The exact type check means a TpuWndMessageBox does not
            // count as a TpuWndUpgradeDialogue, even though it derives from it.
            return Application.OpenForms.Cast<Form>().SingleOrDefault(form => form.Controls.Cast<Control>().Any(c => c.GetType() == typeof(TWindow)));
        }

        [Fact]
        public void PlugInStartLoadsIconsAndJoinsTheController()
        {
            Form screen = PendantApplication.CreateScreen();
            screen.Show();
            TpuCtrlStateBase[] indicators = screen.Controls.Cast<TpuCtrlStateBase>().ToArray();
            // Only controls that have an image are compared, in control order, so the screen's
            // images must be these four icons in this sequence.
            Assert.Equal(new[] { "Bell24", "MaterialSupply24", "Robot24", "Ips32" }.Select(Art), indicators.Where(i => i.Image != null).Select(i => Mark(i.Image)));

            this._paint.ActiveMechanicalUnit.ActiveApplicator.Enabled = false;
            // The first control on the screen is expected to react to the applicator's Enabled
            // change.
            AssertOverlays(indicators[0], "OverlayDisabled24");
            this._robot.SetMode(V5Controller.ControllerMode.Auto, new V5Controller.AutoConditionRequest("Close the door"));
            TpuWndMessageBox messageBox = Shown<TpuWndMessageBox>().Controls.OfType<TpuWndMessageBox>().Single();
            // Picks the one label whose type is exactly TpuLabel, which leaves out labels of
            // derived types, and expects its text to be "Error".
            Assert.Equal("Error", messageBox.Controls.OfType<TpuLabel>().Single(label => label.GetType() == typeof(TpuLabel)).Text);
        }

        [Fact]
        public void ApplicatorShowsErrorAndDisabled()
        {
            TpuCtrlApplicatorState indicator = Start<TpuCtrlApplicatorState>();
            V5Paint.Applicator applicator = this._paint.ActiveMechanicalUnit.ActiveApplicator;
            applicator.Enabled = true;
            applicator.Error = true;
            // With the applicator enabled and in error, only the error overlay is expected.
            // Clearing the error before disabling then leaves only the disabled overlay.
            AssertOverlays(indicator, "OverlayError24");
            applicator.Error = false;
            applicator.Enabled = false;
            AssertOverlays(indicator, "OverlayDisabled24");
        }

        [Theory]
        [InlineData(false, "FlexPaintPendant", "System Inputs", null)]
        [InlineData(true, "FlexPaintPendant", "System Inputs", "ClientIdTpu24")]
        [InlineData(true, "Robot", "System Inputs", "ClientIdPlc24")]
        [InlineData(true, "Robot", "RobotStudio", "ClientIdGui24")]
        public void MastershipShowsWhoHoldsRapid(bool held, string location, string application, string icon)
        {
            TpuCtrlMasterState indicator = Start<TpuCtrlMasterState>();
            // A 1×1 bitmap is transparent, so Mark would give Color.Empty. The first case
            // therefore passes only if the indicator sets Image to null, not if it leaves this
            // image in place.
            indicator.Image = new Bitmap(1, 1);
            this._paint.Mastership.GetResourceDomain(V5Paint.Mastership.MastershipResourceDomain.Rapid).Set(held, location, application);
            Application.DoEvents();
            // An expected icon of null requires the indicator's Image to be null; otherwise its
            // first visible pixel must match the named icon.
            Assert.Equal(icon == null ? (Color?)null : Art(icon), indicator.Image == null ? (Color?)null : Mark(indicator.Image));
        }

        [Theory]
        [InlineData(V5Paint.Status.Ready, false, new[] { "OverlayStopped24" })]
        [InlineData(V5Paint.Status.WipDone, false, new[] { "OverlayJob24", "OverlayPlay24" })]
        [InlineData(V5Paint.Status.Failure, true, new[] { "OverlayError24", "Forbidden24" })]
        [InlineData(V5Paint.Status.Unknown, false, new[] { "OverlayUnknown24" })]
        public void MaterialStatusGivesOverlays(V5Paint.Status status, bool error, string[] overlays)
        {
            TpuCtrlMaterialState indicator = Start<TpuCtrlMaterialState>();
            this._paint.ActiveMaterialChange.Status = status;
            this._paint.ActiveMaterialChange.Error = error;
            // Status and Error each raise their own event; the overlays checked are the ones
            // present after both changes.
            AssertOverlays(indicator, overlays);
        }

        [Theory]
        [InlineData(V5Paint.Status.Finished, V5Controller.ControllerState.AutoOn, false, new[] { "OverlayStopped24" })]
        [InlineData(V5Paint.Status.Finished, V5Controller.ControllerState.MotorsOn, false, new[] { "OverlayStoppedGray24" })]
        [InlineData(V5Paint.Status.Ready, V5Controller.ControllerState.AutoOn, false, new[] { "OverlayJob24", "OverlayStopped24" })]
        [InlineData(V5Paint.Status.WipRunning, V5Controller.ControllerState.AutoOn, true, new[] { "OverlayPlay24", "OverlayError24" })]
        public void RobotStatusAndStateGiveOverlays(V5Paint.Status status, V5Controller.ControllerState state, bool error, string[] overlays)
        {
            TpuCtrlRobotState indicator = Start<TpuCtrlRobotState>();
            this._robot.State = state;
            this._paint.ActiveMechanicalUnit.Status = status;
            this._paint.ActiveMechanicalUnit.Error = error;
            // All three inputs are set before the check, so the overlays reflect the controller
            // state together with the unit's status and error.
            AssertOverlays(indicator, overlays);
        }

        [Fact]
        public void RobotRedrawsOnControllerStateChange()
        {
            TpuCtrlRobotState indicator = Start<TpuCtrlRobotState>();
            this._paint.ActiveMechanicalUnit.Error = false;
            this._robot.State = V5Controller.ControllerState.AutoOn;
            this._paint.ActiveMechanicalUnit.Status = V5Paint.Status.Ready;
            AssertOverlays(indicator, "OverlayJob24", "OverlayStopped24");
            this._robot.State = V5Controller.ControllerState.MotorsOff;
            // Only the robot controller's State changes here, so this check requires the indicator
            // to redraw on StateChanged and not only on the unit's own events.
            AssertOverlays(indicator, "OverlayJob24", "OverlayStoppedGray24");
        }

        [Fact]
        public void RobotModeChangeShowsRequestsUntilNoneIsLeft()
        {
            Start<TpuCtrlRobotState>();
            this._robot.SetMode(V5Controller.ControllerMode.Auto, new V5Controller.AutoConditionRequest("Close the door"), new V5Controller.AutoConditionRequest("Reset the stop"));
            Form form = Shown<TpuWndMessageBox>();
            // The text box is expected to hold the requests in the given order, joined by
            // Environment.NewLine.
            Assert.Equal("Close the door" + Environment.NewLine + "Reset the stop", form.Controls.OfType<TpuWndMessageBox>().Single().Controls.OfType<TpuTextBox>().Single().Text);
            form.Close();
            // The close is expected to be refused while requests remain, so the same form is still
            // open. A SetMode call with no requests then has to close it.
            Assert.Same(form, Shown<TpuWndMessageBox>());
            this._robot.SetMode(V5Controller.ControllerMode.Auto);
            Assert.Null(Shown<TpuWndMessageBox>());
        }

        [Theory]
        [InlineData(V5Paint.UpgradeState.Downloading, "OverlayUp24")]
        [InlineData(V5Paint.UpgradeState.Error, "OverlayError24")]
        [InlineData(V5Paint.UpgradeState.Completed, "OverlayReplace24")]
        public void UpgradeStateGivesOverlay(V5Paint.UpgradeState state, string overlay)
        {
            TpuCtrlUpgradeStatus indicator = Start<TpuCtrlUpgradeStatus>();
            this._paint.Upgrade.Info = new V5Paint.UpgradeInfo { State = state };
            AssertOverlays(indicator, overlay);
        }

        [Fact]
        public void UpgradeDialogueShowsOncePerStageAndClosesOnOk()
        {
            Start<TpuCtrlUpgradeStatus>();
            foreach (V5Paint.UpgradeState state in new[] { V5Paint.UpgradeState.Downloading, V5Paint.UpgradeState.Completed })
            {
                this._paint.Upgrade.Info = new V5Paint.UpgradeInfo { State = state };
                Form form = Shown<TpuWndUpgradeDialogue>();
                TpuWndUpgradeDialogue dialogue = form.Controls.OfType<TpuWndUpgradeDialogue>().Single();
                bool closed = false;
                dialogue.Closed += delegate { closed = true; };
                // Clicking the OK shortcut is expected to raise Closed, set DlgResult to OK and
                // close the form.
                form.Controls.OfType<TpuShortcutBar>().Single().Controls.OfType<TpuShortcutBar.TpuShortcut>().Single(s => s.ID == "OK").PerformClick();
                Assert.True(closed);
                Assert.Equal(Buttons.OK, dialogue.DlgResult);
                Assert.Null(Shown<TpuWndUpgradeDialogue>());
                this._paint.Upgrade.Info = new V5Paint.UpgradeInfo { State = state };
                // Setting the same state again must not reopen the dialogue. The next pass, with a
                // different state, must open it again.
                Assert.Null(Shown<TpuWndUpgradeDialogue>());
            }
        }

        [Fact]
        public void PictureBoxDrawsOverlaysOverItsImage()
        {
            TpuPictureBox box = new TpuPictureBox();
            box.Size = new Size(24, 24);
            box.Image = new Bitmap(box.ResourceFolder + "Robot24.gif");
            box.ImageListOverlays.Images.Add(new Bitmap(box.ResourceFolder + "OverlayError24.gif"));
            Bitmap drawn = new Bitmap(24, 24);
            box.DrawToBitmap(drawn, new Rectangle(0, 0, 24, 24));
            // ToArgb compares colour values only; Color equality would also compare names and
            // known-colour flags. Pixel (19, 9) must take the overlay's colour and (2, 2) the
            // robot icon's, so the overlay is drawn over the image without hiding all of it.
            Assert.Equal(Art("OverlayError24").ToArgb(), drawn.GetPixel(19, 9).ToArgb());
            Assert.Equal(Art("Robot24").ToArgb(), drawn.GetPixel(2, 2).ToArgb());
        }
    }
}
