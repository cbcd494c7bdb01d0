/*
 * A control that paints one main image and then the images of its overlay list on top, all at the
 * top left corner. It also reports the folder where the pendant's image files live.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Paint.TPU.Controls
{
    /// <summary>
    /// Draws its image, then each overlay image over it
    /// </summary>
    public class TpuPictureBox : TpuControl
    {
        private Image _image;

        public TpuPictureBox()
        {
            this.ImageListOverlays = new ImageList();
            // The ImageList hands back every overlay at 24 by 24, so overlays are drawn at that
            // size whatever their source size.
            this.ImageListOverlays.ImageSize = new Size(24, 24);
            this.ImageListOverlays.ColorDepth = ColorDepth.Depth32Bit;
        }

        // the folder of the pendant's images, beside the program
        public string ResourceFolder
        {
            // The trailing separator lets callers append a file name directly, as ResourceFolder +
            // "Ips32.gif".
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images") + Path.DirectorySeparatorChar; }
        }

        public ImageList ImageListOverlays { get; private set; }

        public Image Image
        {
            get { return this._image; }
            set
            {
                this._image = value;
                // Setting the image repaints the control at once.
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (null != this._image)
            {
                // The image is drawn at its own size from the origin, not scaled to the control;
                // any part beyond the bounds is clipped.
                e.Graphics.DrawImage(this._image, 0, 0, this._image.Width, this._image.Height);
            }
            // Overlays are drawn in list order, so later ones cover earlier ones.
            foreach (Image overlay in this.ImageListOverlays.Images)
            {
                e.Graphics.DrawImage(overlay, 0, 0, overlay.Width, overlay.Height);
            }
        }
    }
}
