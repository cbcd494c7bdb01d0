using DRAVEVIO.Robotics.Paint.TPU.Indicators;

namespace DRAVEVIO.Robotics.Paint.Base
{
    /// <summary>
    /// A message with a title and an icon, laid out as the upgrade dialogue
    /// </summary>
    public class TpuWndMessageBox : TpuWndUpgradeDialogue
    {
        public TpuWndMessageBox(string title, string text)
        {
            this.SetWindowTitle(title);
            this.SetText(text);
        }

        public void SetWindowTitle(string title)
        {
            this.SetHeader(title);
        }
    }
}
