/*
 * Carries one sale's card data, order data and merchant credentials as a plain mutable holder,
 * with a get/set property over each private field. Payment fills it from the request strings,
 * already decrypted and with the installment count and price parsed to numbers, then passes each
 * value on to the bank transaction call.
 */
namespace SaleService
{
	internal class Info
	{
		private string cardNumber;
		private string expireMonth;
		private string expireYear;
		private string controlId;
		private string orderId;
		/// <summary>
		/// Parsed from text by Payment before it is stored here. A null string gives 0, since
		/// Convert.ToInt32 maps null to zero.
		/// </summary>
		private int installmentCount;
		/// <summary>
		/// Held as a double, so the amount is a binary floating-point value and not an exact
		/// decimal.
		/// </summary>
		private double totalPrice;
		private string firmcode;
		private string username;
		private string password;
        private string terminalID;
		public string CardNumber
		{
			get
			{
				return this.cardNumber;
			}
			set
			{
				this.cardNumber = value;
			}
		}
		public string ExpireMonth
		{
			get
			{
				return this.expireMonth;
			}
			set
			{
				this.expireMonth = value;
			}
		}
		public string ExpireYear
		{
			get
			{
				return this.expireYear;
			}
			set
			{
				this.expireYear = value;
			}
		}
		public string ControlId
		{
			get
			{
				return this.controlId;
			}
			set
			{
				this.controlId = value;
			}
		}
		public string OrderId
		{
			get
			{
				return this.orderId;
			}
			set
			{
				this.orderId = value;
			}
		}
		public int InstallmentCount
		{
			get
			{
				return this.installmentCount;
			}
			set
			{
				this.installmentCount = value;
			}
		}
		public double TotalPrice
		{
			get
			{
				return this.totalPrice;
			}
			set
			{
				this.totalPrice = value;
			}
		}
		public string Firmcode
		{
			get
			{
				return this.firmcode;
			}
			set
			{
				this.firmcode = value;
			}
		}
		public string Username
		{
			get
			{
				return this.username;
			}
			set
			{
				this.username = value;
			}
		}
		public string Password
		{
			get
			{
				return this.password;
			}
			set
			{
				this.password = value;
			}
		}

        public string TerminalID 
        {
            get
            {
                return this.terminalID;
            }
            set 
            {
                this.terminalID = value;
            }
        }
	}
}
