using System.Text;
using Newtonsoft.Json;

namespace AlarmCenter.Services.ALTEREL.Domain.Communication
{
    /// <summary>
    /// A message to the remote trading system: one UTF-8 JSON object ended by a line feed, whose
    /// TYPE says what is asked.
    /// </summary>
    public abstract class Request
    {
        protected Request(string type)
        {
            TYPE = type;
        }

        public string TYPE { get; }

        public byte[] ToBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this) + "\n");
        }
    }

    /// <summary>
    /// Asks for the data of one type; the reply is {"TYPE":"type","DATAS":[...]}.
    /// </summary>
    public class DataRequest : Request
    {
        public DataRequest(int type) : base(type.ToString())
        {
        }
    }

    /// <summary>
    /// Gives the remote system the address and port to push its data to.
    /// </summary>
    public class PushRequest : Request
    {
        public PushRequest(string address, int port) : base("PUSH")
        {
            ADDRESS = address;
            PORT = port;
        }

        public string ADDRESS { get; }

        public int PORT { get; }
    }
}
