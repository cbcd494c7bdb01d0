using System;

namespace DRAVEVIO.Robotics.Paint.Logging
{
    /// <summary>
    /// Log of the pendant plug-ins: written to the standard error stream
    /// </summary>
    public static class Log
    {
        public static void Exception(Exception ex)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, ex);
        }
    }
}
