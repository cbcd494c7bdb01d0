/*
 * Shows the active material change unit as an icon whose overlays reflect its status and error
 * flag. Initialization loads the icon and subscribes to the unit's status and error events. The
 * error handler caches its flag and sends it with the unit's current status; the status handler
 * sends the new status with the cached flag. Both post UpdateImage through BeginInvoke, so it runs
 * on the control's thread with a status and error pair.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using DRAVEVIO.Robotics.Paint.Logging;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    /// <summary>
    /// colour state indicator control
    /// </summary>
    public class TpuCtrlMaterialState : TpuCtrlStateBase
    {

        #region private data
            
        /// <summary>
        /// Last error value seen; lets a status change keep showing the error overlay.
        /// </summary>
        private bool m_bError;

        #endregion

        #region protected methods

        protected override void TpuInitialize(ITpuApplication iTpuApplication)
        {
            base.TpuInitialize(iTpuApplication);

            try
            {
                // load the class icon into the picture box
                this.Image = new Bitmap(ResourceFolder + "MaterialSupply24.gif");

                // hook the material change status and error changed events
                this.m_PaintController.ActiveMaterialChange.StatusChanged += new Handler<V5Paint.MaterialChange, V5Paint.Status>(ActiveMaterialChange_StatusChanged);
                this.m_PaintController.ActiveMaterialChange.ErrorChanged += new Handler<V5Paint.MaterialChange, bool>(ActiveMaterialChange_ErrorChanged);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        #endregion

        #region private methods

        private void ActiveMaterialChange_ErrorChanged(V5Paint.MaterialChange sender, bool value)
        {
            try
            {
                m_bError = value;
                // Status is read from the controller here because the error event carries only the
                // flag.
                this.BeginInvoke(new Handler<V5Paint.Status, bool>(UpdateImage), new object[] { m_PaintController.ActiveMaterialChange.Status, m_bError});
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void ActiveMaterialChange_StatusChanged(V5Paint.MaterialChange sender, V5Paint.Status value)
        {
            try
            {
                // Arguments are boxed into the array now, so UpdateImage gets the values as they
                // were when the event fired, even if m_bError changes before it runs.
                this.BeginInvoke(new Handler<V5Paint.Status, bool>(UpdateImage), new object[] { value, m_bError });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
        private void UpdateImage(V5Paint.Status status, bool error)
        {
            try
            {
                OverlayMask overlayMask = OverlayMask.NoOverlay;
                // Error is added first, then at most one status flag. Example: Failure with error
                // gives Error|SysFail (0x180), drawn by SetOverlay as the error image, then the
                // forbidden image.
                if (error)
                {
                    overlayMask |= OverlayMask.Error;
                }
                switch (status)
                {
                    case V5Paint.Status.Unknown:
                        {
                            overlayMask |= OverlayMask.Unknown;
                            break;
                        }
                    case V5Paint.Status.Failure:
                        {
                            overlayMask |= OverlayMask.SysFail;
                            break;
                        }
                    case V5Paint.Status.Disabled:
                        {
                            overlayMask |= OverlayMask.Disabled;
                            break;
                        }
                    // Status Error sets the same Unknown flag as Unknown status; since SetOverlay
                    // tests Unknown by equality, it appears only when the error flag is clear.
                    case V5Paint.Status.Error:
                        {
                            overlayMask |= OverlayMask.Unknown;
                            break;
                        }
                    // Finished and Ready both show the green stop overlay, unlike the robot
                    // indicator, which also checks the controller state.
                    case V5Paint.Status.Finished:
                    case V5Paint.Status.Ready:
                        {
                            overlayMask |= OverlayMask.StopGreen;
                            break;
                        }
                    case V5Paint.Status.WipDone:
                        {
                            overlayMask |= OverlayMask.Job;
                            overlayMask |= OverlayMask.Play;
                            break;
                        }
                    case V5Paint.Status.WipRunning:
                        {
                            overlayMask |= OverlayMask.Play;
                            break;
                        }
                    // Any other status adds no status flag, leaving only the error overlay if set.
                    default:
                        {
                            break;
                        }
                }
                this.SetOverlay(overlayMask);

                this.Invalidate();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
        #endregion
    }
}
