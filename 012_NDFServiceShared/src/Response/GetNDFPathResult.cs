/*
 * Status plus a single path string, sent under the lower-case wire name path.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name ="getNDFPathResult", Namespace = "http://www.vendor.example/ndf")]
    public class GetNDFPathResult: BaseResponse
    {
        [DataMember(Name = "path")]
        public string Path
        {
            get;
            set;
        }
    }
}
