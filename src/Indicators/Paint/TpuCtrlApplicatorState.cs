/*
 * Shows the active applicator as an icon whose overlays mark its error and disabled state. After
 * the base initialization resolves the paint controller, TpuInitialize loads the icon and
 * subscribes to the applicator's enabled and error events. Each event handler caches its flag and
 * posts UpdateImage through BeginInvoke, so the overlay is rebuilt on the control's own thread
 * from both cached flags together.
 */
using System;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using DRAVEVIO.Robotics.Paint.Logging;
using System.Drawing;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    /// <summary>
    /// Applicator state indicator control
    /// </summary>
    public class TpuCtrlApplicatorState : TpuCtrlStateBase
    {
        #region private data

        private bool m_bError;
        /// <summary>
        /// Starts false, so until the first enabled event arrives UpdateImage treats the applicator
        /// as disabled.
        /// </summary>
        private bool m_bEnabled;

        #endregion

        #region protected methods

        protected override void TpuInitialize(ITpuApplication iTpuApplication)
        {
            base.TpuInitialize(iTpuApplication);

            // If the base found no paint controller, the member access below throws and is logged
            // here, leaving the icon loaded but no events hooked.
            try
            {
                // load the class icon into the picture box
                this.Image = new Bitmap(ResourceFolder + "Bell24.gif");

                // hook the applicator enabled and error changed events
                this.m_PaintController.ActiveMechanicalUnit.ActiveApplicator.EnabledChanged += new Handler<V5Paint.Applicator, bool>(ActiveApplicator_EnabledChanged);
                this.m_PaintController.ActiveMechanicalUnit.ActiveApplicator.ErrorChanged += new Handler<V5Paint.Applicator, bool>(ActiveApplicator_ErrorChanged);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }


        #endregion

        #region private methods

        private void ActiveApplicator_EnabledChanged(V5Paint.Applicator sender, bool value)
        {
            try
            {
                m_bEnabled = value;
                this.BeginInvoke(new Handler(UpdateImage));
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void ActiveApplicator_ErrorChanged(V5Paint.Applicator sender, bool value)
        {
            try
            {
                m_bError = value;
                this.BeginInvoke(new Handler(UpdateImage));
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void UpdateImage()
        {
            try
            {
                OverlayMask overlayMask = OverlayMask.NoOverlay;
                if (m_bError)
                {
                    overlayMask |= OverlayMask.Error;
                }
                // Both flags combine: error and disabled together give Error|Disabled (0x84),
                // which SetOverlay draws as the disabled image first, then the error image.
                if (false == m_bEnabled)
                {
                    overlayMask |= OverlayMask.Disabled;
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
