/*
 * Turns controller mode changes into a message box that lists the pending auto-condition requests,
 * one name per line, and closes it when none remain. The event handler only queues the update on
 * the control's UI thread. Both steps log exceptions rather than letting them escape.
 */
using System;
using V5Controller = DRAVEVIO.Robotics.Paint.Controller.IRC5;
using DRAVEVIO.Robotics.Paint.Logging;

namespace DRAVEVIO.Robotics.Paint.TPU.Indicators.Paint
{
    public partial class TpuCtrlRobotState
    {
        private void RobotController_ModeChanged(V5Controller.Controller sender, V5Controller.ControllerMode mode, V5Controller.AutoConditionRequest[] requests)
        {
            try
            {
                // The event may arrive off the UI thread, so the update is queued to the control's
                // thread. The mode is not passed on. If the control has no window handle yet,
                // BeginInvoke throws, and the exception is logged.
                this.BeginInvoke(new Handler<V5Controller.Controller, V5Controller.AutoConditionRequest[]>(UpdateMessageBox), new object[] { sender, requests });
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }

        // one line for each auto condition request; no request closes the message box
        private void UpdateMessageBox(V5Controller.Controller sender, V5Controller.AutoConditionRequest[] requests)
        {
            try
            {
                // A null array and an empty one are treated alike: the box is closed.
                if (null == requests || 0 == requests.Length)
                {
                    this._tpuWndMessageBox.TpuFinishWindow();
                    return;
                }
                // Two requests named A and B give the text "A", a line break, then "B".
                string[] lines = Array.ConvertAll(requests, request => request.Name);
                this._tpuWndMessageBox.SetText(string.Join(Environment.NewLine, lines));
                this._tpuWndMessageBox.TpuShowWindow();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
            }
        }
    }
}
