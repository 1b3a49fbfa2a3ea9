/*
 * Selects the active project for a process by project name; only the name is sent, not the Guid of
 * VsProjectDTO.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Request
{
    [DataContract(Name = "setActiveProjectInput", Namespace = "http://www.vendor.example/ndf")]
    public class SetActiveProjectInput
    {
        [DataMember(Name ="vsProcessId")]
        public int VsProcessId
        {
            get;
            set;
        }

        [DataMember(Name ="projectName")]
        public string ProjectName
        {
            get;
            set;
        }
    }
}
