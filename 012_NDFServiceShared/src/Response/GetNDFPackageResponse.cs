/*
 * Status plus the package list as NDFPackageDTO entries, under the wire name Packages.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "GetNDFPackageResponse", Namespace = "http://www.vendor.example/ndf")]
    public class GetNDFPackageResponse : BaseResponse
    {
        [DataMember(Name = "Packages")]
        public Shared.DTO.NDFPackageDTO[] Packages { get; set; }
    }
}
