/*
 * Adds nothing to BaseResponse; the status and message are the whole reply.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "setActiveProjectResult", Namespace = "http://www.vendor.example/ndf")]
    public class SetActiveProjectResult: BaseResponse
    {
    }
}
