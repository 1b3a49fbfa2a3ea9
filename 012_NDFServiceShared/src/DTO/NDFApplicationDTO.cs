/*
 * Data contract describing one application by name, description and source text;
 * GetNDFApplicationsResponse sends these as an array, and each wire name equals its property name.
 */
using System.Runtime.Serialization;
namespace NDF.Service.Shared.DTO
{
    [DataContract(Name = "NDFApplicationDTO", Namespace = "http://www.vendor.example/ndf")]
    public sealed class NDFApplicationDTO
    {
        [DataMember(Name = "Name")]
        public string Name
        {
            get;
            set;
        }

        [DataMember(Name = "Description")]
        public string Description
        {
            get;
            set;
        }

        [DataMember(Name = "NDFSource")]
        public string NDFSource
        {
            get;
            set;
        }
    }
}
