/*
 * Message contract whose body holds only the requested file name, with no headers.
 */
using System.ServiceModel;

namespace NDF.Service.Shared.Request
{
    [MessageContract()]
    public class GetFileRequest
    {
        [MessageBodyMember(Name = "fileName")]
        public string FileName
        {
            get;
            set;
        }
    }
}
