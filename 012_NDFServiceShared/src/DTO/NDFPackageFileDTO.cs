/*
 * Metadata for an uploaded package file, sent as the required header of PackageUploadRequest while
 * the file bytes travel in its stream body.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace NDF.Service.Shared.DTO
{
    [DataContract(Name = "NDFPackageFileDTO", Namespace = "http://www.vendor.example/ndf")]
    public class NDFPackageFileDTO
    {
        [DataMember(Name = "UniqueId")]
        public string UniqueId
        {
            get;
            set;
        }

        [DataMember(Name = "Name")]
        public string Name
        {
            get;
            set;
        }

        [DataMember(Name = "EncryptionKey")]
        public string EncryptionKey
        {
            get;
            set;
        }

        /// <summary>
        /// The wire name matches this exact property spelling, so renaming either one alone breaks
        /// the contract.
        /// </summary>
        [DataMember(Name = "RecyleApplication")]
        public bool RecyleApplication
        {
            get;
            set;
        }
    }
}
