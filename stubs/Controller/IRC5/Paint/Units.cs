// Stand-in for the paint controller's units (a device that is not here): each holds the state
// that is set on it and raises the events that the real controller raises on a change.
namespace DRAVEVIO.Robotics.Paint.Controller.IRC5.Paint
{
    /// <summary>
    /// A unit with an error
    /// </summary>
    public class ErrorUnit<TUnit> where TUnit : ErrorUnit<TUnit>
    {
        private bool _error;

        public event Handler<TUnit, bool> ErrorChanged;

        public bool Error
        {
            get { return this._error; }
            set
            {
                this._error = value;
                this.ErrorChanged?.Invoke((TUnit)this, value);
            }
        }
    }

    /// <summary>
    /// A unit with a status and an error
    /// </summary>
    public class StatusUnit<TUnit> : ErrorUnit<TUnit> where TUnit : StatusUnit<TUnit>
    {
        private Status _status;

        public event Handler<TUnit, Status> StatusChanged;

        public Status Status
        {
            get { return this._status; }
            set
            {
                this._status = value;
                this.StatusChanged?.Invoke((TUnit)this, value);
            }
        }
    }

    public class MechanicalUnit : StatusUnit<MechanicalUnit>
    {
        public MechanicalUnit()
        {
            this.ActiveApplicator = new Applicator();
        }

        public Applicator ActiveApplicator { get; private set; }
    }

    public class MaterialChange : StatusUnit<MaterialChange>
    {
    }

    public class Applicator : ErrorUnit<Applicator>
    {
        private bool _enabled;

        public event Handler<Applicator, bool> EnabledChanged;

        public bool Enabled
        {
            get { return this._enabled; }
            set
            {
                this._enabled = value;
                this.EnabledChanged?.Invoke(this, value);
            }
        }
    }
}
