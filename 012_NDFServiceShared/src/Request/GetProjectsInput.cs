/*
 * Request for one process's project list; its contract name is getProjects, not the class name.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Request
{
    [DataContract(Name = "getProjects", Namespace = "http://www.vendor.example/ndf")]
    public class GetProjectsInput
    {
        [DataMember(Name ="vsProcessId")]
        public int VsProcessId
        {
            get;
            set;
        }
    }
}
