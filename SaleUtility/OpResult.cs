namespace SaleUtility
{
    /// <summary>
    /// Outcome of one bank operation, filled by the bank classes and handed on as XML
    /// (EasyXML.Serialize), so it keeps a public parameterless constructor.
    /// </summary>
    public class OpResult
    {
        public bool IsSuccessful { get; set; }
        public string Result { get; set; }
        public string OrderId { get; set; }
        public string AuthCode { get; set; }
        public string ApproveCode { get; set; }
        public string RefNo { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorDetail { get; set; }
        /// <summary>
        /// The card number in its masked form.
        /// </summary>
        public string CCNo { get; set; }
    }
}
