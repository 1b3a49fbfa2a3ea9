/*
 * Describes one project, used singly in GetActiveNdfProjectResult and as an array in
 * GetProjectsResult.
 */
using System;
using System.Runtime.Serialization;

namespace NDF.Service.Shared.DTO
{
    [DataContract(Name = "vsProjectDTO", Namespace = "http://www.vendor.example/ndf")]
    public class VsProjectDTO
    {
        [DataMember(Name = "name")]
        public string Name
        {
            get;
            set;
        }

        [DataMember(Name = "path")]
        public string Path
        {
            get;
            set;
        }

        [DataMember(Name = "outputDirectory")]
        public string OutputDirectory
        {
            get;
            set;
        }

        [DataMember(Name = "directory")]
        public string Directory
        {
            get;
            set;
        }

        /// <summary>
        /// Plain flag sent as given; this type computes nothing from Path or ProjectType.
        /// </summary>
        [DataMember(Name = "isNDFProject")]
        public bool IsNDFProject
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text rather than System.Guid, so its format is whatever the sender writes.
        /// </summary>
        [DataMember(Name = "guid")]
        public string Guid
        {
            get;
            set;
        }

        /// <summary>
        /// Raw integer with no enum in this contract, so both ends must agree on its values.
        /// </summary>
        [DataMember(Name = "projectType")]
        public int ProjectType
        {
            get;
            set;
        }
    }
}
