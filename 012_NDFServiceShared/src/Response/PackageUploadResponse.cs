/*
 * Reply to a streamed upload; as a message contract it repeats BaseResponse's two fields as body
 * members instead of inheriting them.
 */
using System.ServiceModel;
using NDF.Service.Shared.DTO;

namespace NDF.Service.Shared.Response
{
    [MessageContract()]
    public class PackageUploadResponse
    {
        [MessageBodyMember(Name = "ResultCode")]
        public ResultCodes ResultCode
        {
            get;
            set;
        }

        [MessageBodyMember(Name = "ResultMessage")]
        public string ResultMessage
        {
            get;
            set;
        }
    }
}
