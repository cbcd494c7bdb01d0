using System.Drawing;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Paint.TPU.Controls;

namespace DRAVEVIO.Robotics.Paint.TPU.Screens
{
    /// <summary>
    /// The buttons that close a dialogue
    /// </summary>
    public enum Buttons
    {
        None,
        OK
    }

    /// <summary>
    /// Base of the pendant windows: each is shown in a top-level window of its own,
    /// with a shortcut bar for the commands it handles
    /// </summary>
    public class TpuWindowBase : UserControl
    {
        private Form _form;
        private bool _dismissable = true;

        // a window above zero stays over the pendant's screen
        public int PriorityLevel { get; set; }

        // not dismissable: the user closes the window only through its own commands
        public void SetDismissable(bool dismissable)
        {
            this._dismissable = dismissable;
        }

        public void TpuShowWindow(params string[] shortcutIds)
        {
            if (null != this._form)
            {
                this._form.Activate();
                return;
            }
            Form form = new Form();
            TpuShortcutBar shortcutBar = new TpuShortcutBar(this, shortcutIds);
            form.ClientSize = new Size(this.Width, this.Height + shortcutBar.Height);
            form.TopMost = this.PriorityLevel > 0;
            this.Dock = DockStyle.Fill;
            form.Controls.Add(this);
            form.Controls.Add(shortcutBar);
            form.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (this._form == form && false == this._dismissable)
                {
                    e.Cancel = true;
                    return;
                }
                this._form = null;
                form.Controls.Remove(this);
            };
            this._form = form;
            form.Show();
        }

        public virtual void OnTpuCommand(TpuShortcutBar.TpuShortcut sender)
        {
            // the base window handles no command of its own
        }

        public void TpuFinishWindow()
        {
            Form form = this._form;
            this._form = null;
            if (null != form)
            {
                form.Close();
            }
        }
    }
}
