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
        /// registers once under its own channel.
        /// </summary>
        public override void Subscribe()
        {
            var callback = OperationContext.Current.GetCallbackChannel<ICallBackBase>();

            // Adding the same channel again has no effect because ChannelManager checks for
            // duplicates.
            ChannelManager.Instance.Add(callback);
        }

        public override void Unsubscribe()
        {
            var callback = OperationContext.Current.GetCallbackChannel<ICallBackBase>();

            // Clients that disconnect without calling this are removed later by the heartbeat or a
            // failed push.
            ChannelManager.Instance.Remove(callback);
        }
    }
}
