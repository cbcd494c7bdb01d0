// Stand-in for the paint controller (a device that is not here): it holds the state
// that is set on it and raises the events that the real controller raises on a change.
using System.Collections.Generic;
using V5Controller = DRAVEVIO.Robotics.Paint.Controller.IRC5;

namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint
{
    public enum Status
    {
        Unknown,
        Failure,
        Disabled,
        Error,
        Finished,
        Ready,
        WipDone,
        WipRunning
    }

    /// <summary>
    /// The paint controllers of the robot controllers, one for each
    /// </summary>
    public class Controllers
    {
        private static readonly Dictionary<V5Controller.Controller, Controller> s_controllers = new Dictionary<V5Controller.Controller, Controller>();

        public Controller GetController(V5Controller.Controller robotController)
        {
            lock (s_controllers)
            {
                Controller controller;
                if (false == s_controllers.TryGetValue(robotController, out controller))
                {
                    controller = new Controller(robotController);
                    s_controllers.Add(robotController, controller);
                }
                return controller;
            }
        }
    }

    public class Controller
    {
        internal Controller(V5Controller.Controller robotController)
        {
            this.RobotController = robotController;
            this.ActiveMechanicalUnit = new MechanicalUnit();
            this.ActiveMaterialChange = new MaterialChange();
            this.Mastership = new Mastership();
            this.Upgrade = new Upgrade();
        }

        public V5Controller.Controller RobotController { get; private set; }
        public MechanicalUnit ActiveMechanicalUnit { get; private set; }
        public MaterialChange ActiveMaterialChange { get; private set; }
        public Mastership Mastership { get; private set; }
        public Upgrade Upgrade { get; private set; }
    }
}
