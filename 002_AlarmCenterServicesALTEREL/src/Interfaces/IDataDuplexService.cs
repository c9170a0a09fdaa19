using System.ServiceModel;

namespace AlarmCenter.Services.ALTEREL.Interfaces
{
    /// <summary>
    /// 数据事务服务: a subscriber gets the dashboard's data pushed over its callback channel.
    /// </summary>
    [ServiceContract(Namespace = "http://www.quanetro.com", CallbackContract = typeof(ICallBackBase))]
    public interface IDataDuplexService : IAlarmCenterServiceContract
    {
        [OperationContract]
        void Subscribe();

        [OperationContract]
        void Unsubscribe();
    }
}
