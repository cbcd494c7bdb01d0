/*
 * Shows the active robot's mechanical unit as an icon whose overlays combine its status, its error
 * flag and whether the controller is in the AutoOn state. The constructor prepares a
 * non-dismissable message box; initialization hooks the unit's status and error events and the
 * controller's state and mode events, then loads resources, the robot icon and the message box
 * title and icon. Each state-related handler collects a status and error pair and posts
 * UpdateImage through BeginInvoke, which rebuilds the overlay mask on the control's thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using V5Controller = DRAVEVIO.Robotics.Paint.Controller.IRC5;
using DRAVEVIO.Robotics.Paint.TPU.Screens;
using DRAVEVIO.Robotics.Paint.Resources;
using DRAVEVIO.Robotics.Paint.Base;
using DRAVEVIO.Robotics.Paint.Logging;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    /// <summary>
    /// Robot state indicator control
    /// </summary>
    public partial class TpuCtrlRobotState : TpuCtrlStateBase
    {
        #region private data

        /// <summary>
        /// Created once in the constructor; TpuInitialize later gives it a title and icon.
        /// </summary>
        private TpuWndMessageBox _tpuWndMessageBox;
        private Resources.Resources _resources;
        /// <summary>
        /// Last unit error value; the status and controller-state handlers reuse it.
        /// </summary>
        private bool m_bError;

        #endregion
        #region private methods
        public TpuCtrlRobotState()
        {
            // Built with empty title and text; the title is set later from resources.
            this._tpuWndMessageBox = new TpuWndMessageBox(string.Empty, string.Empty);
            this._tpuWndMessageBox.SetDismissable(false);
            this._tpuWndMessageBox.AutoScroll = false;
        }

        #endregion

        protected override void TpuInitialize(ITpuApplication iTpuApplication)
        {
            base.TpuInitialize(iTpuApplication);

            try
            {
                // If the base found no paint controller, this access throws before anything else
                // here runs, so nothing is hooked and no icon is loaded.
                this.m_PaintController.ActiveMechanicalUnit.StatusChanged += new Handler<V5Paint.MechanicalUnit, V5Paint.Status>(ActiveMechanicalUnit_StatusChanged);
                this.m_PaintController.ActiveMechanicalUnit.ErrorChanged += new Handler<V5Paint.MechanicalUnit, bool>(ActiveMechanicalUnit_ErrorChanged);
                this.m_PaintController.RobotController.StateChanged += new Handler<V5Controller.Controller, V5Controller.ControllerState>(RobotController_StateChanged);
                this.m_PaintController.RobotController.ModeChanged += new Handler<V5Controller.Controller, V5Controller.ControllerMode, V5Controller.AutoConditionRequest[]>(RobotController_ModeChanged);

                this._resources = this.TpuApplication.LoadResources(this);

                this.Image = new Bitmap(ResourceFolder + "Robot24.gif");

                // setup the message box
                if (null != this._resources)
                {
                    this._tpuWndMessageBox.SetWindowTitle(this._resources.GetString("Error"));
                }
                // A missing icon file is logged here and leaves the box without an icon.
                try
                {
                    this._tpuWndMessageBox.SetIcon(new Bitmap(ResourceFolder + "Error24.gif"));
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void RobotController_StateChanged(V5Controller.Controller sender, V5Controller.ControllerState value)
        {
            try
            {
                // The controller state matters only to the Finished and Ready cases, so this
                // redraws with the unit's current status and cached error; UpdateImage reads the
                // state itself when it runs.
                this.BeginInvoke(new Handler<V5Paint.Status, bool>(UpdateImage), new object[] { this.m_PaintController.ActiveMechanicalUnit.Status, this.m_bError });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void ActiveMechanicalUnit_ErrorChanged(V5Paint.MechanicalUnit sender, bool value)
        {
            try
            {
                this.m_bError = value;

                // The error event carries no status, so the unit's current one is read.
                this.BeginInvoke(new Handler<V5Paint.Status, bool>(UpdateImage), new object[] { this.m_PaintController.ActiveMechanicalUnit.Status, this.m_bError });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void ActiveMechanicalUnit_StatusChanged(V5Paint.MechanicalUnit sender, V5Paint.Status value)
        {
            try
            {
                this.BeginInvoke(new Handler<V5Paint.Status, bool>(UpdateImage), new object[] { value, this.m_bError });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        /// <summary>
        /// The controller state is read when the posted call runs, not when the event fired, so
        /// Finished and Ready reflect the latest state.
        /// </summary>
        private void UpdateImage(V5Paint.Status status, bool error)
        {
            try
            {
                OverlayMask overlayMask = OverlayMask.NoOverlay;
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
                    // Status Error reuses the Unknown flag; SetOverlay shows it only when the
                    // error flag is clear, since it tests Unknown by equality.
                    case V5Paint.Status.Error:
                        {
                            overlayMask |= OverlayMask.Unknown;
                            break;
                        }
                    // Finished shows only a stop overlay: green when the controller is AutoOn,
                    // gray otherwise.
                    case V5Paint.Status.Finished:
                        {
                            if (this.m_PaintController.RobotController.State == V5Controller.ControllerState.AutoOn)
                            {
                                overlayMask |= OverlayMask.StopGreen;
                            }
                            else
                            {
                                overlayMask |= OverlayMask.StopGray;
                            }
                            break;
                        }
                    // Ready adds Job to the stop overlay. Example: AutoOn gives Job|StopGreen
                    // (0x28), drawn as images 3 and 5; any other state gives Job|StopGray (0x18),
                    // images 3 and 4.
                    case V5Paint.Status.Ready:
                        {
                            overlayMask |= OverlayMask.Job;
                            if (this.m_PaintController.RobotController.State == V5Controller.ControllerState.AutoOn)
                            {
                                overlayMask |= OverlayMask.StopGreen;
                            }
                            else
                            {
                                overlayMask |= OverlayMask.StopGray;
                            }
                            break;
                        }
                    // WipDone shows Job and Play together; WipRunning shows only Play.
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
    }
}
