/*
 * Runs one card sale for the bank named by Bank. DoSale first builds an Info from string inputs,
 * decrypting each one with a TrCrypto made from Key when UseCrypto is set. It then picks the
 * transaction class mapped to the bank, creates it by reflection and calls its sale method.
 * Finally it masks the card number in the result and returns the result serialized as XML.
 */
using System;
using System.Text;
using System.Collections;
using BankPosOperations;
using SaleUtility;
namespace SaleService
{
	public class Payment
	{
		private BankType bank;
		private string key;
		/// <summary>
		/// Defaults to true, so a Payment built with the parameterless constructor expects
		/// encrypted inputs and needs Key set before DoSale.
		/// </summary>
		private bool useCrypto = true;
		/// <summary>
		/// Null until prepareCrypto runs. It is rebuilt from Key on each encrypted DoSale call, so
		/// a changed Key takes effect on the next sale.
		/// </summary>
		private TrCrypto cr = null;
		public string Key
		{
			get
			{
				return this.key;
			}
			set
			{
				this.key = value;
			}
		}
		public BankType Bank
		{
			get
			{
				return this.bank;
			}
			set
			{
				this.bank = value;
			}
		}
		public bool UseCrypto
		{
			get
			{
				return this.useCrypto;
			}
			set
			{
				this.useCrypto = value;
			}
		}
		public Payment()
		{
		}
		public Payment(BankType typeOfBank, string crptoKey, bool isUseCrypto)
		{
			this.bank = typeOfBank;
			this.key = crptoKey;
			this.useCrypto = isUseCrypto;
		}
		/// <summary>
		/// Every value arrives as text. Parse or decryption failures from getParams are not caught
		/// here and reach the caller as exceptions.
		/// </summary>
		public string DoSale(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, string installmentCount, string totalPrice, string firmcode, string username, string password, string terminalID)
		{
			Info info = this.getParams(cardNumber, expireMonth, expireYear, controlId, orderId, installmentCount, totalPrice, firmcode, username, password, terminalID);
			OpResult opResult = new OpResult();
			// A Bank with no entry in the map gives a null Type, and Activator.CreateInstance
			// throws on it. A mapped type that is not a SalesTransaction gives null through the as
			// cast.
			SalesTransaction salesTransaction = Activator.CreateInstance(this.getBankActivation()) as SalesTransaction;
			opResult = salesTransaction.DoSalesTransaction(info.CardNumber, info.ExpireMonth, info.ExpireYear, info.ControlId, info.OrderId, info.InstallmentCount, info.TotalPrice, info.Firmcode, info.Username, info.Password, info.TerminalID);
			// A bank class that failed with an exception has logged it and returns null; the sale
			// then goes back as not successful.
			if (opResult == null)
				opResult = new OpResult();
			opResult.CCNo = this.getCardNo(info.CardNumber);
			string result = EasyXML.Serialize<OpResult>(opResult, Encoding.Unicode, true, true);
			return result;
		}
		/// <summary>
		/// Keeps the first and last four digits, e.g. "4111111111111111" becomes "4111 *** 1111".
		/// Inputs of five to seven characters overlap, so "12345" becomes "1234 *** 2345".
		/// </summary>
		public string getCardNo(string ccNo)
		{
			string result = ccNo;
			try
			{
				result = ccNo.Substring(0, 4) + " *** " + ccNo.Substring(ccNo.Length - 4, 4);
			}
			catch
			{
			}
			return result;
		}
		private Info getParams(string cardNumber, string expireMonth, string expireYear, string controlId, string orderId, string installmentCount, string totalPrice, string firmcode, string username, string password, string terminalID)
		{
			Info info = new Info();
			if (this.useCrypto)
			{
				this.prepareCrypto();
				info.CardNumber = this.cr.Decryption(cardNumber);
				info.ControlId = this.cr.Decryption(controlId);
				info.ExpireMonth = this.cr.Decryption(expireMonth);
				info.ExpireYear = this.cr.Decryption(expireYear);
				info.Firmcode = this.cr.Decryption(firmcode);
				// Non-numeric text throws FormatException.
				info.InstallmentCount = Convert.ToInt32(this.cr.Decryption(installmentCount));
				info.OrderId = this.cr.Decryption(orderId);
				info.Password = this.cr.Decryption(password);
				info.TotalPrice = Convert.ToDouble(this.cr.Decryption(totalPrice).Replace('.', ','));
				info.Username = this.cr.Decryption(username);
				info.TerminalID = this.cr.Decryption(terminalID);
			}
			else
			{
				info.CardNumber = cardNumber;
				info.ControlId = controlId;
				info.ExpireMonth = expireMonth;
				info.ExpireYear = expireYear;
				info.Firmcode = firmcode;
				info.InstallmentCount = Convert.ToInt32(installmentCount);
				info.OrderId = orderId;
				info.Password = password;
				info.TotalPrice = Convert.ToDouble(totalPrice.Replace('.', ','));
				info.Username = username;
				info.TerminalID = terminalID;
			}
			return info;
		}
		private Type getBankActivation()
		{
			// The table is rebuilt on every call. Hashtable.Add throws if two listed BankType
			// members share a number, so each one needs a distinct value.
			Hashtable hashtable = new Hashtable();
			hashtable.Add(Convert.ToInt32(BankType.GarantiBank), typeof(GarantiSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.YapiKredi), typeof(YKBSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.IsBank), typeof(IsBankSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.AkBank), typeof(AkbankSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.DenizBank), typeof(DenizbankSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.FinansBank), typeof(FinansbankSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.FortisBank), typeof(FortisSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.HalkBank), typeof(HalkbankSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.CitiBank), typeof(CitibankSalesTransaction));
			hashtable.Add(Convert.ToInt32(BankType.TEBank), typeof(TebSalesTransaction));
            hashtable.Add(Convert.ToInt32(BankType.Garanti), typeof(GarantiSalesTransactionNew));
            hashtable.Add(Convert.ToInt32(BankType.HSBC), typeof(HSBCTransaction));
            hashtable.Add(Convert.ToInt32(BankType.AsyaBank), typeof(BankAsyaTransaction));
            
			Type t = hashtable[(int)this.Bank] as Type;
			return t;
		}
		private void prepareCrypto()
		{
			this.cr = new TrCrypto(this.Key);
		}
	}
}
