/*
 * Responds to upgrade change events by moving to the UI thread, refreshing the indicator image,
 * and showing a dialogue at two points. The first point is when a download starts, the second when
 * the upgrade has completed. Two flags in the control keep each dialogue to one showing for the
 * life of the control. States other than these two only update the image.
 */
using System;
using System.Drawing;
using V5Paint = DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint;
using DRAVEVIO.Robotics.Paint.Logging;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    public partial class TpuCtrlUpgradeStatus
    {
        private void Upgrade_Changed(object sender, V5Paint.UpgradeEventArgs e)
        {
            try
            {
                // Only e.UpgradeInfo travels to the UI thread; e is read here, so a null e is
                // caught and logged.
                this.BeginInvoke(new Handler<object, V5Paint.UpgradeInfo>(ShowUpgrade), new object[] { sender, e.UpgradeInfo });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        // the dialogue is shown once when the download starts, once when a restart must finish the upgrade
        private void ShowUpgrade(object sender, V5Paint.UpgradeInfo upgradeInfo)
        {
            // The image is refreshed on every change, whatever the state, before any dialogue is
            // considered.
            this.UpdateImage(upgradeInfo);
            try
            {
                // The flag is set before the dialogue is shown, so a later Downloading state never
                // shows it again, even if showing it failed.
                if (V5Paint.UpgradeState.Downloading == upgradeInfo.State && false == this._upgradeStartedDialogue)
                {
                    this._upgradeStartedDialogue = true;
                    this.ShowDialogue("UpgradeStarted");
                }
                else if (V5Paint.UpgradeState.Completed == upgradeInfo.State && false == this._restartToFinishDialogue)
                {
                    this._restartToFinishDialogue = true;
                    this.ShowDialogue("UpgradeRestartToFinish");
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        /// <summary>
        /// Header and text are looked up by resource name, and the icon file is loaded from the
        /// image folder on each call. A missing file throws, which ShowUpgrade catches and logs.
        /// </summary>
        private void ShowDialogue(string textName)
        {
            this._tpuWndUpgradeDialogue.SetHeader(this._resources.GetString("UpgradeHeader"));
            this._tpuWndUpgradeDialogue.SetText(this._resources.GetString(textName));
            this._tpuWndUpgradeDialogue.SetIcon(new Bitmap(ResourceFolder + "Ips32.gif"));
            // The dialogue gets a single OK shortcut.
            this._tpuWndUpgradeDialogue.TpuShowWindow("OK");
        }
    }
}
