/*
 * Pairs a client process id with a solution file path for registration.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Request
{
    [DataContract(Name = "registerNdfClientInput", Namespace = "http://www.vendor.example/ndf")]
    public class RegisterNdfClientInput
    {
        [DataMember(Name ="vsProcessId")]
        public int VsProcessId
        {
            get;
            set;
        }

        /// <summary>
        /// Sent as a plain string; this type does not check that the path exists.
        /// </summary>
        [DataMember(Name ="solutionFile")]
        public string SolutionFile
        {
            get;
            set;
        }
    }
}
