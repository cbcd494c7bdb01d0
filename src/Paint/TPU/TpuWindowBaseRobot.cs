using V5Controller = DRAVEVIO.Robotics.Paint.Controller.IRC5;
using DRAVEVIO.Robotics.Paint.TPU.Screens;

namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// Base of the pendant windows that work with the robot controller
    /// </summary>
    public class TpuWindowBaseRobot : TpuWindowBase
    {
        // the robot controller that the pendant is connected to
        private static readonly V5Controller.Controller s_controller = new V5Controller.Controller();

        public static V5Controller.Controller GetController()
        {
            return s_controller;
        }
    }
}
