/*
 * Builds a small window that shows five indicator controls side by side and runs it as the
 * program. Only when the window loads does it initialize each indicator with a PendantApplication,
 * which gives every plug-in the strings from the assembly its own type lives in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint;

namespace DRAVEVIO.Robotics.Paint.TPU.Host
{
    /// <summary>
    /// The pendant program's part: a screen with the five indicator plug-ins,
    /// each initialized with this application once the screen is up
    /// </summary>
    public class PendantApplication : ITpuApplication
    {
        public Resources.Resources LoadResources(object plugIn)
        {
            // The assembly of the plug-in's runtime type is used, so each plug-in reads its own
            // strings; a null plugIn throws on GetType.
            return new Resources.Resources(plugIn.GetType().Assembly);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment for its message loop.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(CreateScreen());
        }

        public static Form CreateScreen()
        {
            Control[] indicators = { new TpuCtrlApplicatorState(), new TpuCtrlMasterState(), new TpuCtrlMaterialState(), new TpuCtrlRobotState(), new TpuCtrlUpgradeStatus() };
            Form form = new Form();
            form.Text = "TPU indicators";
            form.BackColor = Color.White;
            // An 8 pixel margin plus 40 per indicator: five indicators give 8 + 200 = 208 wide,
            // and 48 is 8 above, 32 high, 8 below.
            form.ClientSize = new Size(8 + 40 * indicators.Length, 48);
            for (int i = 0; i < indicators.Length; i++)
            {
                // The last indicator (i = 4) starts at 168 and ends at 200, leaving the 8 pixel
                // margin on the right.
                indicators[i].Bounds = new Rectangle(8 + 40 * i, 8, 32, 32);
                form.Controls.Add(indicators[i]);
            }
            ITpuApplication application = new PendantApplication();
            form.Load += delegate
            {
                // Each Control is cast to ITpuPlugIn here, so a control without that interface
                // throws when the form loads.
                foreach (ITpuPlugIn plugIn in indicators)
                {
                    plugIn.Initialize(application);
                }
            };
            return form;
        }
    }
}
