using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// One invoice line. Amounts, prices, discounts, quantities and ExpiryDate are all strings, so
    /// they must be parsed before any arithmetic or date comparison. As text, "9" sorts after "10".
    /// </summary>
    public class BELRORA_InvoiceDetailEntity : NEntity
    {
        [CRMDisplayName(LangCRMCustomization.PaymentPlanDocument)] //Fatura Belgesi
        public virtual string InvoiceDocument { get; set; }

        /// <summary>
        /// CreationDate and ShippingDate are the only DateTime fields. They are not nullable, so a
        /// missing value reads as DateTime.MinValue.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.CreationDate)]         //Oluþturma Tarihi
        public virtual DateTime CreationDate { get; set; }

        public virtual string DealerCode { get; set; }              //Bayi Kodu

        public virtual string DealerName { get; set; }              //Bayi  

        public virtual string DeliveryCode { get; set; }            //Teslimat Alanýnýn Kodu	 

        public virtual string DeliveryName { get; set; }            //Teslimat Alaný

        public virtual string SaleDocument { get; set; }            //Satýþ Belgesi

        public virtual string ProductCode { get; set; }             //Malzeme Kodu

        public virtual string ProductName { get; set; }             //Malzeme Adý

        public virtual string InvoicedAmount { get; set; }          //Faturalanan Miktar
        
        public virtual string MeasurementUnit { get; set; }         //Ölçü Birimi

        public virtual string SasNo { get; set; }                   //Satýþ Sipariþ Numarasý

        public virtual string Item { get; set; }                    //Kalem

        public virtual string NetAmount { get; set; }               //Net Rez Deðeri

        public virtual string ReferenceDocument { get; set; }       //Referans Belgesi(Satýþ Sipariþi ve Fatura No)

        /// <summary>
        /// This field is shown under the invoice-date caption, so changing that caption relabels
        /// the shipping date.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.InvoiceDate)]
        public virtual DateTime ShippingDate { get; set; }          //Sevkiyat Tarihi

        public virtual string ListPrice { get; set; }               //Malzeme Fiyatý				

        public virtual string Discount1 { get; set; }               //Ýskonto 1

        public virtual string Discount2 { get; set; }               //Ýskonto 2

        public virtual string Discount3 { get; set; }               //Ýskonto 3

        public virtual string GrossAmount { get; set; }             //Brüt Rez	

        public virtual string PaymentConditions { get; set; }       //Ödeme Koþullarý(25 Gün Standard Vade)

        public virtual string ExpiryDate { get; set; }              //Vade Tarihi

        public virtual string FixedExpiry { get; set; }             //Sabit Vade

        public virtual string ShippingCost { get; set; }            //Nakliye Tutarý

        public virtual string NetAmountWithoutShipping { get; set; }//Nakliye Hariç Tutar

        /// <summary>
        /// NetAmount1 is a separate field from NetAmount. Neither is computed from the other here.
        /// </summary>
        public virtual string NetAmount1 { get; set; }              //Net Tutar

        public virtual string KDV { get; set; }                     //Kdv

        public virtual string TotalAmount { get; set; }             //Toplam Tutar

        public virtual string RedSeries { get; set; }               //Red Seri    Y,YF,YB vs. Fatura Seri No

        public virtual string RedNo { get; set; }                   //Red No      Yukarýdaki serilerdeki fatura no

        public virtual string DistributionChannel { get; set; }     //Daðýtým Kanalý

        public virtual string InvoiceType { get; set; }             //Fatura Tipi	ZBFR ya da ZBYS

        public override string EID
        {
            get { return ""; }
        }
    }
}
