using System.Text;
using Newtonsoft.Json;

namespace AlarmCenter.Services.ALTEREL.Domain.Communication
{
    /// <summary>
    /// A JSON message from the remote trading system.
    /// </summary>
    public class Response
    {
        readonly string text;

        public Response(string text)
        {
            this.text = text;
        }

        public dynamic DeserializeObject()
        {
            return JsonConvert.DeserializeObject(text);
        }

        public T DeserializeObject<T>()
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
    }

    /// <summary>
    /// The answer to a push of the remote system: {"SUCCESS":true} or {"SUCCESS":false}.
    /// </summary>
    public class ResultResponse
    {
        ResultResponse(bool success)
        {
            SUCCESS = success;
        }

        public bool SUCCESS { get; }

        public static ResultResponse Success()
        {
            return new ResultResponse(true);
        }

        public static ResultResponse Faild()
        {
            return new ResultResponse(false);
        }

        public byte[] ToBytes()
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this) + "\n");
        }
    }
}
