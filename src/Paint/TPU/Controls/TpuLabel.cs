/*
 * Draws a control's text inside its client area with the set horizontal and vertical alignment;
 * TpuTextBox adds nothing to it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Draws its text, aligned in its bounds
    /// </summary>
    public class TpuLabel : TpuControl
    {
        /// <summary>
        /// Both alignments default to Near, so text starts at the top left until they are set.
        /// </summary>
        public StringAlignment Alignment { get; set; }

        public StringAlignment LineAlignment { get; set; }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // A text change repaints the control; without this the old text stays on screen.
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The format and brush are made and disposed on every paint, so no drawing objects are
            // held between paints.
            using (StringFormat format = new StringFormat())
            using (Brush brush = new SolidBrush(this.ForeColor))
            {
                format.Alignment = this.Alignment;
                format.LineAlignment = this.LineAlignment;
                e.Graphics.DrawString(this.Text, this.Font, brush, this.ClientRectangle, format);
            }
        }
    }

    /// <summary>
    /// A block of text, drawn like a label
    /// </summary>
    public class TpuTextBox : TpuLabel
    {
    }
}
