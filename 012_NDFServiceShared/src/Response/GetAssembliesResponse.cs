/*
 * Status plus an array of file names and lengths, one RemoteFileInfoDTO per assembly; no file
 * contents are included.
 */
using System.Runtime.Serialization;
using NDF.Service.Shared.DTO;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "getAssembliesResponse", Namespace = "http://www.vendor.example/ndf")]
    public class GetAssembliesResponse : BaseResponse
    {
        [DataMember(Name = "assemblies")]
        public RemoteFileInfoDTO[] Assemblies
        {
            get;
            set;
        }
    }
}
