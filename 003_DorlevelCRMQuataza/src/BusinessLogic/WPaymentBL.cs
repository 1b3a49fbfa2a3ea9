/*
 * Builds card payment models and payment plans and runs the card sale. GetPaymentPlan turns valid
 * bank agreements into per-bank installment tables using each agreement's interest multiplier and
 * divider. Pay checks the card fields and agreement, saves a SEND row in BELRORA_PosLogEntity,
 * calls the bank POS through SaleService, reads the XML reply into an OpResult and saves a GET row
 * with the outcome. Each log row is written in its own NPersister and committed at once, so a SEND
 * row remains even when the sale or a later step fails; both rows share the id from
 * GenerateRequestId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.Entity.Extensions;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Common.Interface;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Extensions;
using Dorlevel.Framework.Entity.Interface;
using Dorlevel.Framework.Entity.Verification;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Utils.NToolkit;
using SaleService;
using SaleUtility;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    /// <summary>
    /// Ödeme işlemlerini yöneten business metodlarını barındırır.
    /// </summary>
    public static class WPaymentBL
    {
        /// <summary>
        /// Kredi kartı ödeme modelini oluşturur.
        /// </summary>
        /// <returns>Kredi kartı ödeme modeli</returns>
        public static MCreditCard NewEmpty(bool byPayable = false)
        {
            // ByPayable is copied as given; customer fields are filled only for users who are not
            // responsible and stay unset otherwise.
            var model = new MCreditCard { ByPayable = byPayable };

            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
                // A missing CustomerId becomes 0 through GetValueOrDefault before the lookup.
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
            }

            return model;
        }

        /// <summary>
        /// Ödeme planını getirir.
        /// </summary>
        /// <param name="amount">Tutar</param>
        /// <returns>Ödeme planı</returns>
        public static MPaymentPlan GetPaymentPlan(double amount)
        {
            var model = new MPaymentPlan();
            var agreements = WPaymentDAO.GetValidBankAgreements();

            // A null or empty agreement list returns the model with no banks.
            if (agreements.Assigned() && agreements.Any())
            {
                // Agreements are grouped by distinct BankId, so each bank gets one BankPayment
                // holding one detail row per agreement.
                var banks = agreements.Select(x => x.BankId).Distinct();
                foreach (var bankId in banks)
                {
                    // Bank is taken from the first agreement with this BankId; Take(1) keeps
                    // SingleOrDefault from throwing when the bank has several agreements.
                    var bankPayment = new BankPayment
                                          {
                                              Currency = "TL",
                                              TotalAmount = amount,
                                              Bank =
                                                  agreements.Where(x => x.BankId == bankId).Select(x => x.Bank).Take(
                                                      1).SingleOrDefault()
                                          };

                    var agreementsByBank = agreements.Where(x => x.BankId == bankId);
                    foreach (var agreement in agreementsByBank)
                    {
                        var bankPaymentDetail = new BankPaymentDetail();
                        bankPaymentDetail.AggrementId = agreement.Id;
                        bankPaymentDetail.Installment = agreement.Installment;
                        bankPaymentDetail.BankAddInstallment = agreement.BankAddInstallment;
                        bankPaymentDetail.DueDay = agreement.CustomerDue;
                        bankPaymentDetail.Interest = agreement.Interest;
                        // Worked case: amount 1000 with multiplier 105 and divider 100 gives a
                        // total of 1050, and with 3 installments each installment is 350, both
                        // passed through Extensions.Round.
                        bankPaymentDetail.TotalAmount = Extensions.Round(amount * agreement.InterestMultiplier / agreement.InterestDivider);
                        // The installment amount divides the rounded total, not the raw amount, so
                        // it follows the figure shown as TotalAmount.
                        bankPaymentDetail.InstallmentAmount = Extensions.Round(bankPaymentDetail.TotalAmount / agreement.Installment);
                        bankPayment.Payments.Add(bankPaymentDetail);
                    }

                    model.Banks.Add(bankPayment);
                }
            }
            return model;
        }

        /// <summary>
        /// Kredi kartı kullanarak ödeme yapar.
        /// </summary>
        /// <param name="model">Model</param>
        /// <returns>Model</returns>
        public static MCreditCard Pay(MCreditCard model)
        {
            // The three card checks and the agreement check each add their own error, so one call
            // can report several problems at once.
            if (model.CardOwner.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.CardOwerNameInvalid));
            }

            if (model.CardNumber.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.CardNoInvalid));
            }

            if (model.CVV.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.CardCvvInvalid));
            }

            // A missing BankAgreementId is looked up as 0.
            model.BankAgreement = WPaymentDAO.GetBankAgreement(model.BankAgreementId.GetValueOrDefault());

            if (model.BankAgreement.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.BankAgreementNotFound));
            }

            // Everything below, including both log rows and the bank call, runs only when
            // model.IsValid holds.
            if (model.IsValid)
            {
                string lLogRequestId = GenerateRequestId();
                // The charged amount uses the same formula as GetPaymentPlan, amount times
                // InterestMultiplier divided by InterestDivider and rounded, so a planned total of
                // 1050 is what the bank is asked for.
                double lLogCalcAmount = Extensions.Round(model.Amount.GetValueOrDefault() * model.BankAgreement.InterestMultiplier / model.BankAgreement.InterestDivider);

                #region bank parameters
                // POS credentials are read by the agreement's BankId, and that same BankId is cast
                // straight to the BankType value used by SaleService.
                var bankPosInfo = WPaymentDAO.GetBankPosInfo(model.BankAgreement.BankId);
                SaleService.Payment lPayment = new SaleService.Payment
                {
                    Bank = (BankType)bankPosInfo.BankId,
                    UseCrypto = false
                };
                // OperationId ties the model to the SEND and GET log rows written under the same
                // request id.
                model.OperationId = lLogRequestId;

                using (NPersister persister = new NPersister())
                {
                    // The SEND row is committed before the bank is called, so a record exists even
                    // if the sale throws. model.Customer must already be set because its
                    // ExternalRef is read here. CreditCard keeps only the first and last four
                    // characters, so a 16-character number is stored as characters 1 to 4, " ***
                    // ", then characters 13 to 16.
                    BELRORA_PosLogEntity log = new BELRORA_PosLogEntity
                    {
                        Packet = "SEND",
                        BankId = bankPosInfo.BankId,
                        Price = model.Amount.GetValueOrDefault(),
                        CalculatedPrice = lLogCalcAmount,
                        CardOwner = model.CardOwner,
                        CreditCard = model.CardNumber.Substring(0, 4) + " *** " + model.CardNumber.Substring(model.CardNumber.Length - 4, 4),
                        Installment = model.BankAgreement.Installment,
                        IsPaid = false,
                        OperationId = lLogRequestId,
                        OperationDate = DateTime.Now,
                        CustomerCode = model.Customer.ExternalRef,
                        DorlevelOrderId = model.PayableNumberList,
                        BankRate = 0,
                        BankOrderId = null,
                        BankResponse = null,
                        IpAddress = null,
                        MailTemplate = null,
                        ReferenceNo = null
                    };

                    persister.Save(log);
                    persister.Commit();
                }
                #endregion

                #region sale operation (banka ödeme isteği)
                OpResult operationResult = null;
                try
                {
                    // The bank receives the calculated amount formatted with two decimals, the
                    // installment count as text and lLogRequestId, with credentials from the POS
                    // row.
                    string response = lPayment.DoSale(
                         model.CardNumber,
                         model.Month,
                         model.Year,
                         model.CVV,
                         lLogRequestId,
                         model.BankAgreement.Installment.ToString(),
                         lLogCalcAmount.ToString("0.00"),
                         bankPosInfo.FirmCode,
                         bankPosInfo.UserName,
                         bankPosInfo.Password,
                         bankPosInfo.FirmCode2);

                    // If deserialization throws, operationResult stays null and the catch below
                    // treats the sale as failed; a null result instead throws on IsSuccessful with
                    // the same outcome.
                    operationResult = Serializer.XmlDeserialize<OpResult>(response);
                    if (operationResult.IsSuccessful)
                    {
                        model.AddSuccessMessage();
                        // A mail failure is caught here and reported as an error while the payment
                        // stays successful, and the GET row is still written.
                        try
                        {
                            WMail.SendPaymentMail(
                                model.Customer.Description,
                                lPayment.Bank.ToBankName(),
                                operationResult.OrderId,
                                DateTime.Now,
                                model.CardNumber.Substring(0, 4) + " *** " + model.CardNumber.Substring(model.CardNumber.Length - 4, 4),
                                model.CardOwner,
                                model.BankAgreement.Installment,
                                lLogCalcAmount);
                        }
                        catch (Exception ex)
                        {
                            model.AddError("Ödeme başarılı, ancak e-posta gönderiminde hata oluştu. Hata ayrıntısı: " + ex.ToString());
                        }
                    }
                    else
                    {
                        // On a declined sale both the translated failure text and the bank's
                        // ErrorDetail are added.
                        model.AddError(NLanguageResource.Translate(LangCRMCustomization.PaymentFailed));
                        model.AddError(operationResult.ErrorDetail);
                    }

                    #region Log
                    using (NPersister persister = new NPersister())
                    {
                        // The GET row records the raw bank response, bank order id, reference
                        // number and whether the sale succeeded, under the same OperationId as the
                        // SEND row.
                        BELRORA_PosLogEntity logEntity = new BELRORA_PosLogEntity
                        {
                            Packet = "GET",
                            BankId = bankPosInfo.BankId,
                            BankOrderId = operationResult.OrderId,
                            BankResponse = response,
                            Price = model.Amount.GetValueOrDefault(),
                            CalculatedPrice = lLogCalcAmount,
                            Installment = model.BankAgreement.Installment,
                            CardOwner = model.CardOwner,
                            CreditCard = model.CardNumber.Substring(0, 4) + " *** " + model.CardNumber.Substring(model.CardNumber.Length - 4, 4),
                            IsPaid = operationResult.IsSuccessful,
                            ReferenceNo = operationResult.RefNo,
                            OperationId = lLogRequestId,
                            OperationDate = DateTime.Now,
                            CustomerCode = model.Customer.ExternalRef,
                            DorlevelOrderId = model.PayableNumberList,
                            BankRate = 0,
                            IpAddress = null,
                            MailTemplate = null
                        };

                        persister.Save(logEntity);
                        persister.Commit();
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // A non-null result means the exception came after the bank reply, from the
                    // steps that follow it, such as the GET log write.
                    if (operationResult != null)
                    {
                        // The bank answered, so its result stands and no unpaid GET row is written.
                        model.AddError(operationResult.IsSuccessful ? "Ödemne başarılı, ancak ödeme loglama işlemi başarısız." : "Ödeme loglama işlemi başarısız.");
                        model.AddError(ex.Message);
                        return model;
                    }

                    // Reaching here means DoSale or reading its reply failed, so the sale is
                    // reported as failed and a GET row with IsPaid false stores the exception
                    // message in BankResponse.
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.PaymentFailed));
                    model.AddError(ex.Message);

                    using (NPersister persister = new NPersister())
                    {
                        BELRORA_PosLogEntity logEntity = new BELRORA_PosLogEntity
                        {
                            Packet = "GET",
                            BankId = bankPosInfo.BankId,
                            Price = model.Amount.GetValueOrDefault(),
                            CalculatedPrice = lLogCalcAmount,
                            CardOwner = model.CardOwner,
                            CreditCard = model.CardNumber.Substring(0, 4) + " *** " + model.CardNumber.Substring(model.CardNumber.Length - 4, 4),
                            Installment = model.BankAgreement.Installment,
                            IsPaid = false,
                            OperationId = lLogRequestId,
                            OperationDate = DateTime.Now,
                            BankResponse = ex.Message,
                            CustomerCode = model.Customer.ExternalRef,
                            DorlevelOrderId = model.PayableNumberList,
                            BankOrderId = null,
                            BankRate = 0,
                            IpAddress = null,
                            MailTemplate = null,
                            ReferenceNo = null
                        };

                        persister.Save(logEntity);
                        persister.Commit();
                    }
                }
                #endregion
            }

            // Invalid input returns the model with only its validation errors and without any log
            // rows.
            return model;
        }

        /// <summary>
        /// Benzersiz bir sipariş kodu oluşturur.
        /// </summary>
        /// <returns>string</returns>
        private static string GenerateRequestId()
        {
            // Year, month, day, hour, minute, second and millisecond are joined with no separator
            // or zero padding, so the id's length varies with the clock.
            DateTime now = DateTime.Now;
            return string.Concat(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
        }
    }
}
