/*
 * A control base that can fill its background with its parent's colour instead of its own.
 */
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Base of the pendant controls: a transparent control shows its parent's background
    /// </summary>
    public class TpuControl : Control
    {
        public bool Transparent { get; set; }

        /// <summary>
        /// Makes the protected DoubleBuffered setting of Control public.
        /// </summary>
        public new bool DoubleBuffered
        {
            get { return base.DoubleBuffered; }
            set { base.DoubleBuffered = value; }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // This only imitates transparency with a flat fill of the parent's BackColor; without
            // a parent the normal background is painted.
            if (this.Transparent && null != this.Parent)
            {
                e.Graphics.Clear(this.Parent.BackColor);
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }
    }
}
