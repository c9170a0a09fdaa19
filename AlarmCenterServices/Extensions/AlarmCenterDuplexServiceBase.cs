namespace AlarmCenter.Services.Extensions
{
    /// <summary>
    /// Base of the duplex services: a client subscribes to get pushes over its callback channel
    /// and unsubscribes to stop them.
    /// </summary>
    public abstract class AlarmCenterDuplexServiceBase : IAlarmCenterServiceContract
    {
        public abstract void Subscribe();

        public abstract void Unsubscribe();
    }
}
