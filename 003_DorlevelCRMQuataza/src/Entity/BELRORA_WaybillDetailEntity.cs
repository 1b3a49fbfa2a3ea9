/*
 * A flat record of one delivered product line: waybill and delivery numbers, delivery area and
 * address, exit date, weight, product, quantity and unit, sales order number, invoice and dealer
 * code. Every field is a string, and the display names come from resource keys.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_WaybillDetailEntity : NEntity
    {
        [CRMDisplayName(LangCRMCustomization.BillNo)]
        public virtual string WaybillNo { get; set; }               //Ýrsaliye No

        [CRMDisplayName(LangCRMCustomization.DeliveryAreaCode)]     
        public virtual string DeliveryAreaCode { get; set; }        //Teslimat Alaný Kodu

        [CRMDisplayName(LangCRMCustomization.DeliveryArea)]     
        public virtual string DeliveryAreaName { get; set; }        //Teslimat Alaný Adý

        [CRMDisplayName(LangCRMCustomization.ShippingAddress)]
        public virtual string ShippingAddress { get; set; }         //Adres

        [CRMDisplayName(LangCRMCustomization.ShippingNo)]
        public virtual string DeliveryNo { get; set; }              //Sevkiyat Numarasý

        /// <summary>
        /// The exit date is kept as text, so nothing here parses it or checks its format, and
        /// comparisons on it are text comparisons.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.StockDate)]
        public virtual string DateFiili { get; set; }               //Çýkýþ Tarihi

        /// <summary>
        /// Weight is text too, as is DeliveryAmount below, so any arithmetic on them needs parsing
        /// first.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.TotalWeight)]
        public virtual string TotalWeight { get; set; }             //Brüt Aðýrlýk

        [CRMDisplayName(LangCRMCustomization.ProductName)]
        public virtual string ProductName { get; set; }             //Malzeme Adý

        [CRMDisplayName(LangCRMCustomization.ProductCode)]
        public virtual string ProductCode { get; set; }             //Malzeme Kodu

        [CRMDisplayName(LangCRMCustomization.DeliveryAmount)]
        public virtual string DeliveryAmount { get; set; }          //Teslimat Miktarý

        [CRMDisplayName(LangCRMCustomization.MetricUnit)]
        public virtual string MetricUnit { get; set; }              //Ölçü Birimi

        [CRMDisplayName(LangCRMCustomization.SasNo)]
        public virtual string SasNo { get; set; }                   //Satýþ Sipariþ No

        [CRMDisplayName(LangCRMCustomization.Invoice)]
        public virtual string Invoice { get; set; }                 //Fatura(Tabloda varsa fatura kesilmiþtir, Tabloda Yoksa henüz fatura kesilmemiþtir.)

        /// <summary>
        /// DealerCode is the only field in this class without a display-name attribute.
        /// </summary>
        public virtual string DealerCode { get; set; }              //Bayi kodu

        /// <summary>
        /// EID is the same constant for every row, so it cannot tell two waybill lines apart.
        /// </summary>
        public override string EID
        {
            get { return ""; }
        }

    }
}
