/*
 * Streamed file message: name and length travel as headers the receiver must understand, because a
 * streamed WCF body can hold only the Stream member.
 */
using System.IO;
using System.ServiceModel;

namespace NDF.Service.Shared.DTO
{
    [MessageContract()]
    public class RemoteFileDTO
    {
        [MessageHeader(Name = "name", MustUnderstand = true)]
        public string Name
        {
            get;
            set;
        }
        [MessageHeader(Name = "length", MustUnderstand = true)]
        public long Length
        {
            get;
            set;
        }

        [MessageBodyMember(Name = "stream", Order = 1)]
        public Stream Stream
        {
            get;
            set;
        }
    }
}
