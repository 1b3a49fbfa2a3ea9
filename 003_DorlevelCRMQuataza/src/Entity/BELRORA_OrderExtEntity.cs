/*
 * Extends an order, keyed by OrderId, with delivery and payment choices, discount figures, totals,
 * notes and status. Each enum-valued choice is a nullable property paired with a read-only Display
 * string that passes the current enum value to NLanguageResource.Translate on every read. The
 * display text therefore always follows the stored value and needs no separate assignment. Display
 * names come from CRMDisplayName attributes, and several of the choices also carry NRequired.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Quataza.Entity.Enumeration;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Sipariş
    /// Quataza - CRM_BELRORA_ORDEREXT
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_OrderExtEntity : NEntity
    {
        public virtual int OrderId { get; set; }

        /// <summary>
        /// The value is nullable, so an unset choice can be held on the object; the Display
        /// property below reuses the same display-name key.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Order_DeliveryCondition)] //Teslimat Şartları
        [NRequired]
        public virtual DeliveryCondition? DeliveryCondition { get; set; }

        /// <summary>
        /// Computed on each read and has no setter, so it cannot drift from DeliveryCondition and
        /// cannot be written directly.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Order_DeliveryCondition)]
        public virtual string DeliveryConditionDisplay { get { return NLanguageResource.Translate(DeliveryCondition); } }


        /// <summary>
        /// IsContinueWork and the YesNo flags that follow use the same pattern: a nullable YesNo
        /// value plus a Display twin that reuses its display-name key.
        /// </summary>
        [NRequired]
        [CRMDisplayName(LangCRMCustomization.Order_Continuity)] //Devamlı Mi ?
        public virtual YesNo? IsContinueWork { get; set; }
        [CRMDisplayName(LangCRMCustomization.Order_Continuity)]
        public virtual string IsContinueWorkDisplay { get { return NLanguageResource.Translate(IsContinueWork); } }

        [NRequired]
        [CRMDisplayName(LangCRMCustomization.System_IsCompleteDelivery)] //Komple Teslimat
        public virtual YesNo? IsCompleteDelivery { get; set; }

        [CRMDisplayName(LangCRMCustomization.System_IsCompleteDelivery)]
        public virtual string IsCompleteDeliveryDisplay { get { return NLanguageResource.Translate(IsCompleteDelivery); } }


        [CRMDisplayName(LangCRMCustomization.Order_Reserve)] //Rezerv Miktarı Dikkate Alınsın mı ?
        [NRequired]
        public virtual YesNo? IsReserve { get; set; }
        [CRMDisplayName(LangCRMCustomization.Order_Reserve)]
        public virtual string IsReserveDisplay { get { return NLanguageResource.Translate(IsReserve); } }

        [CRMDisplayName(LangCRMCustomization.Order_IsEtic)] //Etik
        [NRequired]
        public virtual YesNo? IsEtic { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_IsEtic)]
        public virtual string IsEticDisplay { get { return NLanguageResource.Translate(IsEtic); } }
        /// <summary>
        /// ProjectId and Project share one display-name key; the class does not tie the id to the
        /// object, so both need setting when they must match.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Entity_Project_Code)] //Proje
        public virtual Nullable<int> ProjectId { get; set; }

        [CRMDisplayName(LangCRMCustomization.Entity_Project_Code)] //Proje
        public virtual BELRORA_ProjectEntity Project { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_OtherOpenAddress)] //Ek Adres
        public virtual string AdditionalAddress { get; set; }

        #region Siparişteki İskonto Miktarları

        /// <summary>
        /// The three discount values are plain doubles that default to 0 when unset, so zero and
        /// not-applied look the same.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Order_Discount1)]
        public virtual double DisCount1 { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_Discount2)]
        public virtual double DisCount2 { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_Discount3)]
        public virtual double DisCount3 { get; set; }
        #endregion

        /// <summary>
        /// The totals are stored as given; this class computes none of them from the discounts or
        /// from each other.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Order_GeneralTotal)]
        public virtual double GeneralTotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_VatTotal)]
        public virtual double VatTotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_Subtotal)]
        public virtual double Subtotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_GrossTotal)]
        public virtual double GrossTotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_DiscountTotal)]
        public virtual double DiscountTotal { get; set; }

        /// <summary>
        /// ShippingTotal and WeightTotal are nullable, unlike the other totals, so a missing
        /// shipping or weight figure stays distinguishable from 0.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Order_ShippingTotal)]
        public virtual double? ShippingTotal { get; set; }

        public virtual double? WeightTotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_OrderNote)] //Sipariş Notu
        public virtual string OrderNote { get; set; }
        

        [CRMDisplayName(LangCRMCustomization.Order_OrderStatus)]
        public virtual OrderStatus? Status { get; set; }
        [CRMDisplayName(LangCRMCustomization.Order_OrderStatus)]
        public virtual string StatusDisplay { get { return NLanguageResource.Translate(Status); } }

        [CRMDisplayName(LangCRMCustomization.Order_PaymentType)] // Ödeme Tipi
        public virtual PaymentType? PaymentType { get; set; }
        [CRMDisplayName(LangCRMCustomization.Order_PaymentType)] // Ödeme Tipi
        public virtual string PaymentTypeDisplay { get { return NLanguageResource.Translate(PaymentType); } }

        [CRMDisplayName(LangCRMCustomization.Order_PaymentStatus)] // Ödeme Durumu
        public virtual PaymentStatus? PaymentStatus { get; set; }
        /// <summary>
        /// The display property for PaymentStatus is named PaymentStatusTypeDisplay, not
        /// PaymentStatusDisplay, and bindings must use that name.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Order_PaymentStatus)] // Ödeme Durumu
        public virtual string PaymentStatusTypeDisplay { get { return NLanguageResource.Translate(PaymentStatus); } }

        [CRMDisplayName(LangCRMCustomization.Order_PaymentRefCode)] // Ödeme Ref. Kodu
        public virtual string PaymentRefCode { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_PaymentCardInfo)] // Ödeme Banka hata cevabı veya Kart No:xxxxxx Ödeme sağlandı cevabını içerir.
        public virtual string PaymentDescription { get; set; }

        /// <summary>
        /// EID is OrderId as decimal text, so order 1001 yields "1001".
        /// </summary>
        public override string EID
        {
            get
            {
                return OrderId.ToString();
            }
        }
    }
}
