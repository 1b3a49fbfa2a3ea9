/*
 * Adds no members; it carries only the inherited result code and message.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name ="deleteNDFPackageResponse", Namespace = "http://www.vendor.example/ndf")]
    public class DeleteNDFPackageResponse: BaseResponse
    {
    }
}
