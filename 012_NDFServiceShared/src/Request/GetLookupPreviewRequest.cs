/*
 * Asks for a preview of a table or view, filtered by a criteria string.
 */
using System.Runtime.Serialization;

namespace NDF.Service.Shared.Request
{
    /// <summary>
    /// The namespace differs in case from most contracts here, and XML namespaces are
    /// case-sensitive, so both ends must match it exactly.
    /// </summary>
    [DataContract(Name = "GetLookupPreviewRequest", Namespace = "http://www.vendor.example/NDF")]
    public class GetLookupPreviewRequest
    {
        [DataMember(Name = "TableOrView")]
        public string TableOrView
        {
            get;
            set;
        }

        [DataMember(Name = "Criteria")]
        public string Criteria
        {
            get;
            set;
        }
    }
}
