/*
 * Upload message: NDFPackageFileDTO metadata goes in a required header, since a streamed WCF body
 * allows only the Stream as its member.
 */
using System.IO;
using NDF.Service.Shared.DTO;
using System.ServiceModel;

namespace NDF.Service.Shared.Request
{
    [MessageContract()]
    public class PackageUploadRequest
    {
        [MessageHeader(MustUnderstand = true)]
        public NDFPackageFileDTO File
        {
            get;
            set;
        }

        [MessageBodyMember(Order = 1)]
        public Stream Stream
        {
            get;
            set;
        }
    }
}
