/*
 * Status plus the active project as a VsProjectDTO, which stays null if never assigned.
 */
using System.Runtime.Serialization;
using NDF.Service.Shared.DTO;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "getActiveNdfProjectResult", Namespace = "http://www.vendor.example/ndf")]
    public class GetActiveNdfProjectResult : BaseResponse
    {
        [DataMember(Name = "activeProject")]
        public VsProjectDTO ActiveProject
        {
            get;
            set;
        }
    }
}
