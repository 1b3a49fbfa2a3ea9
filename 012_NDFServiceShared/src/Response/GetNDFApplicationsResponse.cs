/*
 * Sealed response returning applications as an array; like GetLookupPreviewRequest, its namespace
 * differs in case, so peers must match it exactly.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "GetNDFApplicationsResponse", Namespace = "http://www.vendor.example/NDF")]
    public sealed class GetNDFApplicationsResponse : BaseResponse
    {
        [DataMember(Name = "NDFApplications")]
        public Shared.DTO.NDFApplicationDTO[] NDFApplications
        {
            get;
            set;
        }
    }
}
