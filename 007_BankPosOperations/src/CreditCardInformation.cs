namespace BankPosOperations
{
    /// <summary>
    /// Holds the card data as the given strings, with no validation or formatting. Each bank class
    /// joins ExpireMonth and ExpireYear in its own order, so both are sent exactly as entered.
    /// </summary>
    public class CreditCardInformation
    {

        private string fcontrolNumber;

        /// <summary>
        /// Holds the controlId constructor argument, the verification code described in the
        /// constructor comments.
        /// </summary>
        public string ControlNumber
        {
            get { return fcontrolNumber; }
            set { fcontrolNumber = value; }
        }
        private string fcardNumber;

        public string CardNumber
        {
            get { return fcardNumber; }
            set { fcardNumber = value; }
        }
        private string fexpireMonth;

        public string ExpireMonth
        {
            get { return fexpireMonth; }
            set { fexpireMonth = value; }
        }
        private string fexpireYear;

        public string ExpireYear
        {
            get { return fexpireYear; }
            set { fexpireYear = value; }
        }

        /// <summary>
        /// Kredi Kart Bilgilerinin bankaya iletilebilmesi için oluşturulan class
        /// </summary>
        /// <param name="cardNumber">Hangi kart ile satış yapıldığı</param>
        /// <param name="expireMonth">Kartın son kullanım ayı</param>
        /// <param name="expireYear">Kartın son kullanım yılı</param>
        /// <param name="controlId">Kredi verilirken bilgileri sorulan kontrol kodu</param>
        public CreditCardInformation(string cardNumber, string expireMonth, string expireYear, string controlId)
        {
            this.fcontrolNumber = controlId;
            this.fcardNumber = cardNumber;
            this.fexpireMonth = expireMonth;
            this.fexpireYear = expireYear;
        }

    }
}
