/*
 * Status plus the resolved full assembly name as a string; no assembly object crosses the wire.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name ="resolveAssemblyResponse", Namespace = "http://www.vendor.example/ndf")]
    public class ResolveAssemblyResponse: BaseResponse
    {
        [DataMember(Name ="fullAssemblyName")]
        public string FullAssemblyName
        {
            get;
            set;
        }
    }
}
