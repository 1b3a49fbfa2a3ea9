/*
 * Common status pair inherited by the data-contract responses: a ResultCodes value and a free-text
 * message.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Response
{
    [DataContract(Name = "BaseResponse", Namespace = "http://www.vendor.example/ndf")]
    public class BaseResponse
    {
        /// <summary>
        /// If never set, this reads as Success, value 0.
        /// </summary>
        [DataMember(Name = "ResultCode")]
        public ResultCodes ResultCode
        {
            get;
            set;
        }

        [DataMember(Name = "ResultMessage")]
        public string ResultMessage
        {
            get;
            set;
        }
    }
}
