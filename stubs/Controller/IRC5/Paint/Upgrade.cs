// Stand-in for the paint controller's software upgrade (a device that is not here): it holds
// the upgrade's state, as it is set, and raises Changed on a change.
using System;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint
{
    public enum UpgradeState
    {
        Idle,
        Downloading,
        Error,
        Completed
    }

    public class UpgradeInfo
    {
        public UpgradeState State { get; set; }
    }

    public class UpgradeEventArgs : EventArgs
    {
        public UpgradeEventArgs(UpgradeInfo upgradeInfo)
        {
            this.UpgradeInfo = upgradeInfo;
        }

        public UpgradeInfo UpgradeInfo { get; private set; }
    }

    public class Upgrade
    {
        private UpgradeInfo _info = new UpgradeInfo();

        public event EventHandler<UpgradeEventArgs> Changed;

        public UpgradeInfo Info
        {
            get { return this._info; }
            set
            {
                this._info = value;
                this.Changed?.Invoke(this, new UpgradeEventArgs(value));
            }
        }
    }
}
