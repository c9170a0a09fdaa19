using System.ServiceModel;

using AlarmCenter.Services.Extensions;
using AlarmCenter.Services.ALTEREL.Interfaces;

namespace AlarmCenter.Services.ALTEREL
{
    /// <summary>
    /// 数据事务服务
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, MaxItemsInObjectGraph = int.MaxValue, IgnoreExtensionDataObject = true)]
    [AlarmCenterServiceAttribute(typeof(IDataDuplexService))]  
    public class DataDuplexService : AlarmCenterDuplexServiceBase, IDataDuplexService
    {
        /// <summary>
        /// The callback channel belongs to this session's duplex connection, so each client session
        /// registers once under its own channel. It is kept for the session, because Mono hands out
        /// a new channel object on every call.
        /// </summary>
        ICallBackBase callback;

        public override void Subscribe()
        {
            callback ??= OperationContext.Current.GetCallbackChannel<ICallBackBase>();

            // Adding the same channel again has no effect because ChannelManager checks for
            // duplicates.
            ChannelManager.Instance.Add(callback);
        }

        public override void Unsubscribe()
        {
            // Clients that disconnect without calling this are removed later by the heartbeat or a
            // failed push.
            ChannelManager.Instance.Remove(callback);
        }
    }
}
