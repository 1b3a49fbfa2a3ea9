/*
 * Status plus a project array and, separately, the active project's name as a string.
 */
using System.Runtime.Serialization;
using NDF.Service.Shared.DTO;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "GetProjectsResult", Namespace = "http://www.vendor.example/ndf")]
    public class GetProjectsResult : BaseResponse
    {
        [DataMember(Name = "projects")]
        public VsProjectDTO[] Projects
        {
            get;
            set;
        }

        /// <summary>
        /// Holds a name rather than an index or object, so finding that project means comparing
        /// against each entry's Name.
        /// </summary>
        [DataMember(Name ="activeProjectName")]
        public string ActiveProjectName
        {
            get;
            set;
        }
    }
}
