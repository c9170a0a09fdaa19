using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace AlarmCenter.Services.DataObjects
{
    /// <summary>
    /// Detail of the fault that a service operation answers when it fails.
    /// </summary>
    [DataContract]
    public class FaultData
    {
        [DataMember]
        public string Message { get; set; }

        public static FaultData CreateFromException(Exception ex)
        {
            return new FaultData { Message = ex.Message };
        }

        public static FaultReason CreateFaultReason(Exception ex)
        {
            return new FaultReason(ex.Message);
        }
    }
}
