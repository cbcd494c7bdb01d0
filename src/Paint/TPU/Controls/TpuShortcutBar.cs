/*
 * A bar docked below a window, with one button per shortcut id; clicking a button hands it to the
 * window's OnTpuCommand.
 */
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.TPU.Screens;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// The bar under a window with a button for each command that the window handles
    /// </summary>
    public class TpuShortcutBar : FlowLayoutPanel
    {
        public TpuShortcutBar(TpuWindowBase window, string[] shortcutIds)
        {
            this.Dock = DockStyle.Bottom;
            this.Height = 40;
            // Right to left puts the first id at the right end of the bar.
            this.FlowDirection = FlowDirection.RightToLeft;
            foreach (string id in shortcutIds)
            {
                TpuShortcut shortcut = new TpuShortcut(id);
                // Each button's handler captures its own shortcut variable, so the window receives
                // the button that was clicked.
                shortcut.Click += delegate { window.OnTpuCommand(shortcut); };
                this.Controls.Add(shortcut);
            }
        }

        public class TpuShortcut : Button
        {
            /// <summary>
            /// The id is both the key passed back to the window and the button's caption.
            /// </summary>
            public TpuShortcut(string id)
            {
                this.ID = id;
                this.Text = id;
            }

            public string ID { get; private set; }
        }
    }
}
