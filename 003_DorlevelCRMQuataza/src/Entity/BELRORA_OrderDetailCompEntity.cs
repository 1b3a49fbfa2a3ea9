using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Plain holder, not an NEntity. It pairs one order header with one order item and an order
    /// number, and has no EID.
    /// </summary>
    public class BELRORA_OrderDetailCompEntity
    {  
	    public virtual BELRORA_OrderDetailEntity OrderDetail { get; set; }
        public virtual BELRORA_OrderItemEntity OrderItem { get; set; }
        /// <summary>
        /// Separate from OrderDetail.SasNo. Nothing here keeps the two equal.
        /// </summary>
        public virtual string orderNo { get; set; }
    }

    /// <summary>
    /// Order header. Unlike invoice lines, its amounts are doubles.
    /// </summary>
    public class BELRORA_OrderDetailEntity : NEntity
    {
        [CRMDisplayName(LangCRMCustomization.OrderDate)]
        public virtual DateTime DocumentDate { get; set; }              //Sipariþ Tarihi

        [CRMDisplayName(LangCRMCustomization.OrderDoc)]
        public virtual string SaleDocument { get; set; }                //Satýþ Belgesi

        [CRMDisplayName(LangCRMCustomization.SasNo)]
        public virtual string SasNo { get; set; }                       //Satýþ Numarasý

        [CRMDisplayName(LangCRMCustomization.DeliveryAreaCode)]
        public virtual string DeliveryAreaCode { get; set; }            //Satýþ Alaný Kodu

        [CRMDisplayName(LangCRMCustomization.DeliveryArea)]
        public virtual string DeliveryAreaName { get; set; }            //Teslimat Alaný Adý

        [CRMDisplayName(LangCRMCustomization.DeliveryAreaAddress)]
        public virtual string DeliveryAreaAddress { get; set; }         //Teslimat Alaný Adresi

        [CRMDisplayName(LangCRMCustomization.PrerequisiteOfShipment)]
        public virtual string PrerequisiteOfShipment { get; set; }      //Sevkiyat Öncül Kaydý

        [CRMDisplayName(LangCRMCustomization.DeliveryBlock)]
        public virtual string DeliveryBlock { get; set; }               //Teslimat Engeli

        [CRMDisplayName(LangCRMCustomization.NetAmount1)]
        public virtual double NetAmount1 { get; set; }                  //Net Tutar

        [CRMDisplayName(LangCRMCustomization.Kdv)]
        public virtual double KDV { get; set; }                         //KDV

        /// <summary>
        /// Total is stored, not derived. Changing NetAmount1 or KDV does not update it.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.GrandTotal)]
        public virtual double Total { get; set; }                       //Toplam Tutar

        public virtual string DealerCode { get; set; }                  //Bayi Kodu

        [CRMDisplayName(LangCRMCustomization.OrderDescription)]
        public virtual string OrderExplanation { get; set; }            //Açýklama

        /// <summary>
        /// EID is the sales order number itself, so it is null when SasNo is unset.
        /// </summary>
        public override string EID
        {
            get { return SasNo; }
        }
    }

    /// <summary>
    /// Order item with no key and no reference to its order. It is tied to a header only through
    /// BELRORA_OrderDetailCompEntity.
    /// </summary>
    public class BELRORA_OrderItemEntity
    {
        public virtual string ProductCode { get; set; }             //Adaptasyondan geliyor Malzeme Kodu

        [CRMDisplayName(LangCRMCustomization.ProductName)]
        public virtual string ProductName { get; set; }             //Malzeme Adý

        [CRMDisplayName(LangCRMCustomization.ProducVatIncludedPrice)]
        public virtual double ListPrice { get; set; }               //Malzeme Fiyatý   Liste fiyatý KDV li hale getirilip verilecek

        public virtual string MetricUnit { get; set; }              //Ölçü Birimi

        public virtual double OrderAmount { get; set; }             //Sipariþ Miktarý

        /// <summary>
        /// The discounts and ShippingCost are strings while the net amounts are doubles, so
        /// recomputing a net amount needs parsing first.
        /// </summary>
        public virtual string Discount1 { get; set; }               //Ýskonto 1

        public virtual string Discount2 { get; set; }               //Ýskonto 2

        public virtual string Discount3 { get; set; }               //Ýskonto 3

        public virtual double NetAmountWithoutShipping { get; set; } //Nakliye Hariç Net Tutar

        public virtual double NetAmount { get; set; }               //Net Tutar

        public virtual string ShippingCost { get; set; }            //Nakliye Tutarý

        /// <summary>
        /// StandardTerm is a string, but AdditionalTerm is a double.
        /// </summary>
        public virtual string StandardTerm { get; set; }            //Standart Vade

        public virtual double AdditionalTerm { get; set; }          //Ek Vade

        public virtual string FixedDate { get; set; }               //Sabit Tarih

        public virtual double PayDay { get; set; }                  //Ödeme Günü

        /// <summary>
        /// PayDate is not nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public virtual DateTime PayDate { get; set; }               //Ödeme Tarihi

        public virtual string OrderStatus { get; set; }             //Sipariþ Durumu

        public virtual string WayBill { get; set; }                 //Ýrsaliye

        public virtual string Bill { get; set; }                    //Fatura  -Sipariþ durumu olmadan programda bu sorgu çalýþtýrýlamýyor

        public virtual double DeliveryAmount { get; set; }          //Teslimat Miktarý(Gercekleþmeyi Belirten Miktar TY_II mantýðýyla yapýlmýþtýr.)
    }
}
