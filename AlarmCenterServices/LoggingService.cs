using System;

namespace AlarmCenter.Services
{
    public interface ILoggingService
    {
        void Error(Exception exception);

        void Error(string message);
    }

    /// <summary>
    /// Writes errors to the standard error stream of the host.
    /// </summary>
    public class LoggingService : ILoggingService
    {
        public void Error(Exception exception)
        {
            Error(exception.ToString());
        }

        public void Error(string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} ERROR {1}", DateTime.Now, message);
        }
    }
}
