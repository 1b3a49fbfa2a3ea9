/*
 * Defines a flat invoice line, nearly all string-valued, and a pair type that joins an invoice
 * detail with one such line. Neither class derives from NEntity or defines an EID. The trailing
 * comments record the source field name for each member.
 */
using System;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Entity.Crm.Staff;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// A plain class with no base type or key. Two dates are DateTime; every other value is text.
    /// </summary>
    public class BELRORA_InvoiceItemEntity
    {
        /// <summary>
        /// Only InvoiceDocument, CreationDate and ReferenceDocument carry display names.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Invoice_NO)]
        public virtual string InvoiceDocument { get; set; } //belgeNo FBELGENO
        /// <summary>
        /// Non-nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Invoice_CREATION_DATE)]
        public virtual DateTime CreationDate { get; set; }  //tarih  = Yaratma tarihi //Fatura tarihi FTARIH
        public virtual string DealerCode { get; set; }      //bayiKodu FCARIKOD
        public virtual string DealerName { get; set; }      //bayiAdi FCARIIRAD
        public virtual string DeliveryCode { get; set; }    //firmaKodu ikinci FTESLIM
        public virtual string DeliveryName { get; set; }    //firmaAdi FTESLIMADI
        public virtual string SaleDocument { get; set; }    //satisBelgeNo FORDER
        public virtual string ProductCode { get; set; }     //Kodu FSTOKKOD
        public virtual string ProductName { get; set; }     //mabyAdi MMINFO1
        /// <summary>
        /// Quantity is text, so totals need parsing before arithmetic.
        /// </summary>
        public virtual string InvoicedAmount { get; set; }  //miktar FMIKTAR
        public virtual string MeasurementUnit { get; set; } //birimi BIRIM
        public virtual string SasNo { get; set; }           //sas FNETICERIK
        public virtual string Item { get; set; }            //kalem FKALEM
        public virtual string NetAmount { get; set; }       //(fiyat);FCEVREGDEGERI toplam fiyat (birim fiyat*faturalanan miktar)
        [CRMDisplayName(LangCRMCustomization.Invoice_REFERENCE_DOC)]
        public virtual string ReferenceDocument { get; set; } //referansBelgeNo FREFBELGENO
        /// <summary>
        /// Also non-nullable DateTime. An unset ShippingDate reads as DateTime.MinValue.
        /// </summary>
        public virtual DateTime ShippingDate { get; set; }  //sevkiyatTarihi FSEVKIYATTARIHI

        /// <summary>
        /// List price, the three discounts and the gross amount are kept as separate strings.
        /// Nothing here derives one from another.
        /// </summary>
        public virtual string ListPrice { get; set; }       //listeFiyat FFIYATLISTE
        public virtual string Discount1 { get; set; }       //iskonto1 FISKONTO1
        public virtual string Discount2 { get; set; }       //iskonto2 FISKONTO2
        public virtual string Discount3 { get; set; }       //iskonto3 FISKONTO3
        public virtual string GrossAmount { get; set; }     //ilemeTutari FTLISK
        public virtual string PaymentConditions { get; set; }   //odemeSartlari FODEMESARTLARI
        /// <summary>
        /// ExpiryDate is a string here, unlike the DateTime dates above.
        /// </summary>
        public virtual string ExpiryDate { get; set; }          //sgkTarihi 
        public virtual string FixedExpiry { get; set; }         //sgkSabit
        public virtual string ShippingCost { get; set; }        //nakliyeUcreti
        public virtual string NetAmountWithoutShipping { get; set; }    //netTutarNakliyesiz
        public virtual string NetAmount1 { get; set; }              //netTutar FGELIR 
        public virtual string KDV { get; set; }                 //kDV
        public virtual string TotalAmount { get; set; }         //toplamTutar
        public virtual string RedSeries { get; set; }           //kirmizikaSeri
        public virtual string RedNo { get; set; }               //kirmizikaNo
        public virtual string DistributionChannel { get; set; }     //dagitimKanali
        public virtual string InvoiceType { get; set; }         //faturaTipi
        /// <summary>
        /// A second payment-terms field beside PaymentConditions. The class gives no relation
        /// between the two.
        /// </summary>
        public virtual string PaymentConditions1 { get; set; }      //odemeKosullari //Fatura Ödeme Kodu
        public virtual string DeliveryAddress { get; set; }     //teslimAdresi
        /// <summary>
        /// Three condition strings follow; the class gives them no meaning beyond text.
        /// </summary>
        public virtual string Condition1 { get; set; }          //kosul1
        public virtual string Condition2 { get; set; }          //kosul2
        public virtual string Condition3 { get; set; }          //kosul3
        /// <summary>
        /// A second group of price, amount and tax fields starts here, with names ending in 1 or X.
        /// Nothing in the class copies or computes one group from the other, so each must be filled
        /// on its own.
        /// </summary>
        public virtual string ListPrice1 { get; set; }          //listeFiyati
        public virtual string GrossAmount1 { get; set; }        //brutTutar
        public virtual string InvoicedAmount1 { get; set; }     //faturalananMiktar
        public virtual string ShippingCostX { get; set; }       //nakliyeUcret
        public virtual string NetAmountX { get; set; }          //netTutarNakliyeVar
        public virtual string NetAmountWithoutShippingX { get; set; }   //netTutarNakliyesizTutar
        public virtual string NetAmount1X { get; set; }         //netTutar
        public virtual string KDVX { get; set; }                //kdv
        public virtual string TotalAmountX { get; set; }        //toplamTutar

    }

    /// <summary>
    /// Pairs one BELRORA_InvoiceDetailEntity with one BELRORA_InvoiceItemEntity. Both are set
    /// independently and may be null.
    /// </summary>
    public class BELRORA_InvoiceDetailCompEntity
    {
        public virtual BELRORA_InvoiceDetailEntity InvoiceDetail { get; set; }
        public virtual BELRORA_InvoiceItemEntity InvoiceItem { get; set; }

    }
}
