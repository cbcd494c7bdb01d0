namespace DRAVEVIO.Robotics.Paint.TPU
{
    /// <summary>
    /// A plug-in of the pendant program, initialized once it is loaded
    /// </summary>
    public interface ITpuPlugIn
    {
        void Initialize(ITpuApplication iTpuApplication);
    }

    /// <summary>
    /// The pendant program, as its plug-ins see it
    /// </summary>
    public interface ITpuApplication
    {
        Resources.Resources LoadResources(object plugIn);
    }
}
