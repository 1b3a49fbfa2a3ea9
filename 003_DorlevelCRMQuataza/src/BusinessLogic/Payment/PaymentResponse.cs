/*
 * Holds the outcome of a bank payment: a success flag, error code and detail, approval, auth and
 * reference codes, order id, card number text and bank identifiers.
 */
namespace Dorlevel.CRM.Quataza.BusinessLogic.Payment
{
    public class PaymentResponse
    {
        public bool Success { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorDetail { get; set; }
        public string ApproveCode { get; set; }
        public string Result { get; set; }
        public string AuthCode { get; set; }
        public string RefNo { get; set; }
        public string OrderId { get; set; }
        public string CCNo { get; set; }
        public int BankId { get; set; }
        public int BankRate { get; set; }
        public string BankAccountingCode { get; set; }
    }
}
