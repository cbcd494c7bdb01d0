/*
 * Shows an upgrade icon whose overlay reflects the controller's upgrade state. Initialization
 * loads resources and the icon and subscribes to the upgrade Changed event; UpdateImage turns an
 * upgrade info into at most one overlay flag and redraws.
 */
using System;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using DRAVEVIO.Robotics.Paint.Logging;
using System.Drawing;
using DRAVEVIO.Robotics.Paint.Resources;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    public partial class TpuCtrlUpgradeStatus : TpuCtrlStateBase
    {
        public TpuCtrlUpgradeStatus()
        {
            // The dialogue is built and made non-dismissable at construction, before any
            // controller is resolved.
            this._tpuWndUpgradeDialogue = new TpuWndUpgradeDialogue();
            this._tpuWndUpgradeDialogue.SetDismissable(false);
        }

        protected override void TpuInitialize(ITpuApplication iTpuApplication)
        {
            base.TpuInitialize(iTpuApplication);
            try
            {
                this._resources = this.TpuApplication.LoadResources(this);
                this.Image = new Bitmap(ResourceFolder + "Ips32.gif");
                // Uses a standard EventHandler with UpgradeEventArgs, unlike the other indicators'
                // Handler delegates; this throws and is logged if no paint controller was found.
                m_PaintController.Upgrade.Changed += new EventHandler<V5Paint.UpgradeEventArgs>(this.Upgrade_Changed);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private void UpdateImage(V5Paint.UpgradeInfo upgradeInfo)
        {
            try
            {
                OverlayMask overlayMask = OverlayMask.NoOverlay;
                // A null info clears all overlays, since NoOverlay reaches SetOverlay unchanged.
                if (upgradeInfo != null)
                {
                    // Downloading shows Up (image 11), Error shows Error (image 7), Completed
                    // shows Replace (image 10); any other state shows no overlay.
                    switch (upgradeInfo.State)
                    {
                        case V5Paint.UpgradeState.Downloading:
                            overlayMask |= OverlayMask.Up;
                            break;
                        case V5Paint.UpgradeState.Error:
                            overlayMask |= OverlayMask.Error;
                            break;
                        case V5Paint.UpgradeState.Completed:
                            overlayMask |= OverlayMask.Replace;
                            break;
                    }
                }
                SetOverlay(overlayMask);
                this.Invalidate();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        private TpuWndUpgradeDialogue _tpuWndUpgradeDialogue;
        Resources.Resources _resources;
        private bool _restartToFinishDialogue = false;
        private bool _upgradeStartedDialogue = false;
    }
}
