/*
 * Base for the paint indicator icons: it resolves the paint and robot controllers, loads a shared
 * set of overlay images and draws any combination of overlay flags over the icon. The host calls
 * ITpuPlugIn.Initialize, which runs the virtual TpuInitialize; derived overrides call the base
 * first, then hook their own events and later call SetOverlay and Invalidate. SetOverlay maps each
 * flag bit to the overlay image at the same position in the static list, so flag order and load
 * order must stay aligned.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DRAVEVIO.Robotics.Paint.TPU.Controls;
using V5Controller = DRAVEVIO.Robotics.Paint.Controller.IRC5;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using DRAVEVIO.Robotics.Paint.Logging;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    /// <summary>
    /// Base state indicator control
    /// </summary>
    public class TpuCtrlStateBase : TpuPictureBox, ITpuPlugIn
    {
        #region Overlay mask
        /// <summary>
        /// Each flag is one bit, and its bit position equals the index of its image in m_ImageList:
        /// Unknown 0x1 is index 0, Error 0x80 (bit 7) is index 7, Up 0x800 (bit 11) is index 11.
        /// </summary>
        [FlagsAttribute]
        internal enum OverlayMask
        {
            NoOverlay = 0,
            Unknown = 0x00000001,
            Init = 0x00000002,
            Disabled = 0x00000004,
            Job = 0x00000008,
            StopGray = 0x00000010,
            StopGreen = 0x00000020,
            Play = 0x00000040,
            Error = 0x00000080,
            SysFail = 0x00000100,
            Info = 0x00000200,
            Replace = 0x00000400,
            Up = 0x00000800
        }
        #endregion

        #region Overlays
        /// <summary>
        /// Static, so all indicator instances share one overlay list; each initialization that
        /// reaches FillImageList replaces it with a newly loaded one.
        /// </summary>
        private static ImageList m_ImageList;
        #endregion

        #region protected data

        /// <summary>
        /// Null when TpuInitialize found no controller; derived classes then throw on first use,
        /// and their catches log it.
        /// </summary>
        internal V5Paint.Controller m_PaintController;
        internal V5Controller.Controller m_RobotController;
        private ITpuApplication m_iTpuApplication;

        #endregion

        #region private methods

        internal TpuCtrlStateBase()
        {
            this.m_iTpuApplication = null;
            this.Transparent = true;
            this.BackColor = Color.White;
        }

        internal void SetOverlay(OverlayMask overlayMask)
        {
            try
            {
                // The overlay list is rebuilt from scratch on every call, so passing NoOverlay
                // removes all overlays.
                this.ImageListOverlays.Images.Clear();

                // Unknown is matched by equality, not by bit test, so it shows only when it is the
                // sole flag; for example Unknown|Error (0x81) adds only the error image.
                if (overlayMask == OverlayMask.Unknown)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[0]);
                }
                // The remaining flags are added in bit order, so when several are set the
                // lower-bit images come first in the overlay list.
                if ((overlayMask & OverlayMask.Init) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[1]);
                }
                if ((overlayMask & OverlayMask.Disabled) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[2]);
                }
                if ((overlayMask & OverlayMask.Job) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[3]);
                }
                if ((overlayMask & OverlayMask.StopGray) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[4]);
                }
                if ((overlayMask & OverlayMask.StopGreen) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[5]);
                }
                if ((overlayMask & OverlayMask.Play) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[6]);
                }
                if ( (overlayMask & OverlayMask.Error) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[7]);
                }
                if ((overlayMask & OverlayMask.SysFail) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[8]);
                }
                if ((overlayMask & OverlayMask.Info) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[9]);
                }
                if ((overlayMask & OverlayMask.Replace) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[10]);
                }
                if ((overlayMask & OverlayMask.Up) != 0)
                {
                    this.ImageListOverlays.Images.Add(m_ImageList.Images[11]);
                }
            }
            catch (Exception ex)
            {
                // An index past the loaded images, as when FillImageList stopped at a missing
                // file, or a null m_ImageList throws and is logged, keeping the overlays added so
                // far.
                Log.Exception(ex);
            }
        }

        #endregion

        #region protected methods

        #region properties

        protected ITpuApplication TpuApplication
        {
            get { return this.m_iTpuApplication; }
        }

        #endregion

        #endregion

        #region protected virtual methods

        protected virtual void TpuInitialize(ITpuApplication iTpuApplication)
        {
            try
            {
                // Stored before the controller lookup, so TpuApplication is available to overrides
                // even when no controller is found.
                this.m_iTpuApplication = iTpuApplication;
                this.m_PaintController = new V5Paint.Controllers().GetController(TpuWindowBaseRobot.GetController());

                // No paint controller: return without loading overlays, so m_RobotController stays
                // null and m_ImageList keeps whatever another instance loaded, possibly null.
                if (null == this.m_PaintController)
                {
                    return;
                }
                this.m_RobotController = this.m_PaintController.RobotController;

                // The same early return applies when the paint controller has no robot controller;
                // the overlays are not loaded in that case either.
                if (null == this.m_RobotController)
                {
                    return;
                }
                // setup the overlay images
                this.FillImageList();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        #endregion

        #region ITpuPlugIn Members

        /// <summary>
        /// Explicit implementation, reachable only through the interface; it forwards to the
        /// virtual method so derived overrides run.
        /// </summary>
        void ITpuPlugIn.Initialize(ITpuApplication iTpuApplication)
        {
            TpuInitialize(iTpuApplication);
        }

        #endregion

        private void FillImageList()
        {
            string iconFile = string.Empty;

            try
            {
                // clear all bitmaps
                this.ImageListOverlays.Images.Clear();
                // load the overlay bitmaps into the ImageList
                m_ImageList = new ImageList();
                // Images are 24 by 24 pixels; ImageList scales any bitmap of another size to this.
                m_ImageList.ImageSize = new Size(24, 24);

                // Load order fixes each image's index and must match the OverlayMask bit order
                // used by SetOverlay; the SysFail slot (index 8) uses the forbidden image.
                iconFile = ResourceFolder + @"OverlayUnknown24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayInit24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayDisabled24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayJob24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayStoppedGray24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayStopped24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayPlay24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayError24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"Forbidden24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayInfo24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayReplace24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));

                iconFile = ResourceFolder + @"OverlayUp24.gif";
                m_ImageList.Images.Add(new Bitmap(iconFile));
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
    
    }
}
