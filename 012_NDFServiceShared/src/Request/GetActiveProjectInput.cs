/*
 * Request carrying only the process id whose active project is being asked for.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Request
{
    [DataContract(Name = "getActiveProjectInput", Namespace = "http://www.vendor.example/ndf")]
    public class GetActiveProjectInput
    {
        [DataMember(Name = "vsProcessId")]
        public int VsProcessId
        {
            get;
            set;
        }
    }
}
