/*
 * Holds one sale's order ID, installment count and total. The bank classes keep a single instance
 * in their list and read it at index 0 when building the request.
 */
namespace BankPosOperations
{
    public class SalesInformation
    {
        private string forderId;
        private int finstallment;
        /// <summary>
        /// The total is kept as a double, and each bank class converts it to its own amount text.
        /// </summary>
        private double ftotal;

        /// <summary>
        /// Banka yendeki methoda iletilecek olan bilgi kısmının oluşturulması.
        /// </summary>
        /// <param name="orderId">sipariş kodu)</param>
        /// <param name="installmentCount"></param>Taksit sayısı
        /// <param name="totalPrice"></param>Toplam tutar
        public SalesInformation(string orderId, int installmentCount, double totalPrice)
        {
            this.forderId = orderId;
            this.finstallment = installmentCount;
            this.ftotal = totalPrice;
        }

        public string OrderId
        {
            get { return forderId; }
            set { forderId = value; }
        }

        public int Installment
        {
            get { return finstallment; }
            set { finstallment = value; }
        }

        public double Total
        {
            get { return ftotal; }
            set { ftotal = value; }
        }
    }
}
