/*
 * Runs Payment.DoSale for several BankType values against a locally started Gateway and reads each
 * returned XML as an OpResult. GatewayFixture starts the gateway once for the test class and stops
 * it afterwards. sale turns on the three static approval switches for a single call and always
 * clears them again, so the other calls see declines. The tests check the approval flags, the
 * masked card number, the order-id padding, each bank's amount format, endpoint selection and
 * decryption of encrypted input.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using BankGateway;
using BankPosOperations;
using ePayment;
using SaleUtility;
using Xunit;
using YKBPosnetActiveX;

namespace SaleService.Tests
{
    /// <summary>
    /// Starts the Gateway before the first test of the class and stops it after the last.
    /// </summary>
    public sealed class GatewayFixture : IDisposable
    {
        private readonly Gateway gateway = new Gateway(8791);

        public GatewayFixture()
        {
            gateway.Start();
        }

        public void Dispose()
        {
            gateway.Stop();
        }
    }

    /// <summary>
    /// Sales go through Payment.DoSale to the stand-ins, which decline unless a test approves.
    /// The gateway addresses come from App.config; amounts are read under tr-TR (LANG=tr_TR.UTF-8).
    /// </summary>
    public class PaymentTests : IClassFixture<GatewayFixture>
    {
        private const string PaddedOrderId = "000000000000000000004711";

        private static OpResult sale(BankType bank, string amount, bool approve = false)
        {
            // The switches are static, so they are set only for this call and cleared in finally,
            // even if DoSale throws.
            cc5payment.ApproveForTests = YKBPosnetClassClass.ApproveForTests = Gateway.ApproveForTests = approve;
            try
            {
                // Only the bank and the amount vary. The card, order id 4711 and the other fields
                // are fixed, which the masked-card and padded-order-id assertions rely on.
                return read(new Payment { Bank = bank, UseCrypto = false }.DoSale("4111111111111111", "12", "30", "123", "4711", "1", amount, "700100000", "PROVAUT", "123qweASD", "30691297"));
            }
            finally
            {
                cc5payment.ApproveForTests = YKBPosnetClassClass.ApproveForTests = Gateway.ApproveForTests = false;
            }
        }

        /// <summary>
        /// Every DoSale result is parsed as OpResult XML; text that does not fit makes this call
        /// throw.
        /// </summary>
        private static OpResult read(string xml)
        {
            return (OpResult)new XmlSerializer(typeof(OpResult)).Deserialize(new StringReader(xml));
        }

        [Theory]
        [InlineData(BankType.AkBank, false)]
        [InlineData(BankType.AkBank, true)]
        [InlineData(BankType.Garanti, false)]
        [InlineData(BankType.Garanti, true)]
        [InlineData(BankType.AsyaBank, false)]
        [InlineData(BankType.AsyaBank, true)]
        [InlineData(BankType.YapiKredi, false)]
        [InlineData(BankType.YapiKredi, true)]
        public void SaleRunsThroughEachTransport(BankType bank, bool approve)
        {
            OpResult result = sale(bank, "12.50", approve);

            // The masked card keeps the first and last four digits. An auth code appears, and the
            // error detail is empty, only when the sale is approved.
            Assert.Equal(approve, result.IsSuccessful);
            Assert.Equal(PaddedOrderId, result.OrderId);
            Assert.Equal("4111 *** 1111", result.CCNo);
            Assert.Equal(approve, !string.IsNullOrEmpty(result.AuthCode));
            Assert.Equal(approve, string.IsNullOrEmpty(result.ErrorDetail));
        }

        [Fact]
        public void ASaleThatFailsInsideTheBankClassIsReturnedAsNotSuccessful()
        {
            // Yapı Kredi's class throws, and returns null, on a blank security code.
            OpResult result = read(new Payment { Bank = BankType.YapiKredi, UseCrypto = false }.DoSale("4111111111111111", "12", "30", null, "4711", "1", "12.50", "700100000", "PROVAUT", "123qweASD", "30691297"));

            Assert.False(result.IsSuccessful);
            Assert.Equal("4111 *** 1111", result.CCNo);
        }

        [Theory]
        [InlineData(BankType.AkBank, "(amount 1234,56)")]
        [InlineData(BankType.Garanti, "(amount 123456)")]
        [InlineData(BankType.AsyaBank, "Amount=\"1234.56\"")]
        [InlineData(BankType.YapiKredi, "(amount 123456)")]
        public void EachBankSendsTheAmountInItsFormat(BankType bank, string sent)
        {
            // The sale is declined, so the sent amount is looked for in the error detail or the
            // result text. 1234.56 goes out as 1234,56 under tr-TR, as 123456 with the separator
            // removed, or unchanged inside an attribute.
            OpResult result = sale(bank, "1234.56");

            Assert.Contains(sent, result.ErrorDetail + result.Result);
        }

        [Theory]
        [InlineData(BankType.GarantiBank, "ccpos.garanti.com.tr")]
        [InlineData(BankType.YapiKredi, "193.254.228.100:2222")]
        [InlineData(BankType.IsBank, "spos.isbank.com.tr")]
        [InlineData(BankType.AkBank, "www.sanalakpos.com")]
        [InlineData(BankType.DenizBank, "sanalpos.denizbank.com.tr")]
        [InlineData(BankType.FinansBank, "www.fbwebpos.com")]
        [InlineData(BankType.FortisBank, "fortissanalpos.est.com.tr")]
        [InlineData(BankType.HalkBank, "/cc5ApiServer")]
        [InlineData(BankType.CitiBank, "/cc5ApiServer")]
        [InlineData(BankType.TEBank, "/cc5ApiServer")]
        [InlineData(BankType.Garanti, "/VPServlet")]
        [InlineData(BankType.HSBC, "vpos.advantage.com.tr")]
        [InlineData(BankType.AsyaBank, "<HostResponse ResultCode=\"0005\"")]
        public void EachBankTypeSelectsItsBank(BankType bank, string reached)
        {
            // Each type must show a marker of its endpoint, a host or a path, in the reply;
            // several types share the same path, so for them only that path is checked.
            OpResult result = sale(bank, "12.50");

            Assert.Contains(reached, result.ErrorDetail + result.Result);
        }

        [Fact]
        public void EncryptedInputIsDecryptedBeforeTheSale()
        {
            Func<string, string> encrypt = new TrCrypto("anahtar").Encryption;
            // The Payment is built with the key and crypto turned on, so DoSale decrypts each
            // argument. The comma amount and the padded order id show that the plain values were
            // used, and with approval off the reply carries error code 05.
            Payment payment = new Payment(BankType.AkBank, "anahtar", true);

            OpResult result = read(payment.DoSale(encrypt("4111111111111111"), encrypt("12"), encrypt("30"), encrypt("123"), encrypt("4711"), encrypt("1"),
                encrypt("1234.56"), encrypt("700100000"), encrypt("PROVAUT"), encrypt("123qweASD"), encrypt("30691297")));

            Assert.Equal("05", result.ErrorCode);
            Assert.Equal(PaddedOrderId, result.OrderId);
            Assert.Equal("4111 *** 1111", result.CCNo);
            Assert.Contains("(amount 1234,56)", result.ErrorDetail);
        }

        [Theory]
        [InlineData("4711", PaddedOrderId)]
        [InlineData("123456789012345678901234", "123456789012345678901234")]
        [InlineData("1234567890123456789012345", "1234567890123456789012345")]
        public void OrderIdIsPaddedWithZerosTo24Characters(string orderId, string sent)
        {
            // Pads on the left to 24 characters: 4711 gets twenty zeros in front. A 24-character
            // id is unchanged, and a 25-character one is not cut.
            Assert.Equal(sent, BankOpLib.FillCharPrefix(orderId, 24, '0'));
        }
    }
}
