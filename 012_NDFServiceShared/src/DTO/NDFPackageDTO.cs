/*
 * Data contract for one package entry, with an integer Id, name and description, listed by
 * GetNDFPackageResponse.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.DTO
{
    [DataContract(Name = "NDFPackageDTO", Namespace = "http://www.vendor.example/ndf")]
    public class NDFPackageDTO
    {
        /// <summary>
        /// The wire name comes from the Name argument, so renaming the property is harmless but
        /// changing the string breaks peers.
        /// </summary>
        [DataMember(Name ="Id")]
        public int Id
        {
            get;
            set;
        }

        [DataMember(Name ="Name")]
        public string Name
        {
            get;
            set;
        }

        [DataMember(Name ="Description")]
        public string Description
        {
            get;
            set;
        }
    }
}
