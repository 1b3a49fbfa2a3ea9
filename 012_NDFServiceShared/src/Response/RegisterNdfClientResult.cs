/*
 * Empty subclass whose reply is only the inherited result code and message.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "registerNdfClientResult", Namespace = "http://www.vendor.example/ndf")]
    public class RegisterNdfClientResult: BaseResponse
    {
    }
}
