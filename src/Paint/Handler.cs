namespace DRAVEVIO.Robotics.Paint
{
    /// <summary>
    /// Event handlers of the paint controller and UI updates
    /// </summary>
    public delegate void Handler();

    public delegate void Handler<T1, T2>(T1 sender, T2 value);

    public delegate void Handler<T1, T2, T3>(T1 sender, T2 value1, T3 value2);
}
