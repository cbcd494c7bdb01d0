// Stand-in for the robot controller (a device that is not here): it holds the state
// that is set on it and raises the events that the real controller raises on a change.
namespace DRAVEVIO.Robotics.Paint.Controller.IRC5
{
    public enum ControllerState
    {
        MotorsOff,
        MotorsOn,
        AutoOn
    }

    public enum ControllerMode
    {
        Manual,
        Auto
    }

    /// <summary>
    /// A condition that the controller asks to be met before it goes to auto mode
    /// </summary>
    public class AutoConditionRequest
    {
        public AutoConditionRequest(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    public class Controller
    {
        private ControllerState _state;

        public event Handler<Controller, ControllerState> StateChanged;
        public event Handler<Controller, ControllerMode, AutoConditionRequest[]> ModeChanged;

        public ControllerState State
        {
            get { return this._state; }
            set
            {
                this._state = value;
                this.StateChanged?.Invoke(this, value);
            }
        }

        public ControllerMode Mode { get; private set; }

        public void SetMode(ControllerMode mode, params AutoConditionRequest[] requests)
        {
            this.Mode = mode;
            this.ModeChanged?.Invoke(this, mode, requests);
        }
    }
}
