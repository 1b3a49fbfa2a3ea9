/*
 * Carries an assembly name plus the process id it belongs to, so that the name can be resolved to
 * a full assembly name.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Request
{
    [DataContract(Name ="resolveAssemblyRequest", Namespace = "http://www.vendor.example/ndf")]
    public class ResolveAssemblyRequest
    {
        [DataMember(Name ="assemblyName")]
        public string AssemblyName
        {
            get;
            set;
        }

        [DataMember(Name ="vsProcessId")]
        public int VsProcessId
        {
            get;
            set;
        }
    }
}
