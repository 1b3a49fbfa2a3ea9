using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    /// <summary>
    /// Display model for order totals, with labels from language resources. Values are stored as
    /// given and never recomputed or cross-checked here.
    /// </summary>
    public class MOrderTotal : MBase
    {
        /// <summary>
        /// Siparişin indirimsiz brüt tutarı
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.OrderGrossTotal)]
        public virtual double GrossTotal { get; set; }

        /// <summary>
        /// Siparişteki tüm indirimlerin toplamı
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.orderDiscount2Total)]
        public virtual double DiscountTotal { get; set; }

        /// <summary>
        /// Siparişin indirimli net tutarı
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.OrderSubTotal)]
        public virtual double Subtotal { get; set; }

        /// <summary>
        /// VatTotal and ShippingTotal are plain stored values like the others and have no summary
        /// of their own.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.OrderVatTotal)]
        public virtual double VatTotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.OrderShippingTotal)]
        public virtual double ShippingTotal { get; set; }

        /// <summary>
        /// Siparişin genel toplamı, indirimsiz brüt tutar + KDV tutarı + Kargo, yurtdışı siparişlerde kur farkı vb.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.OrderTotal)]
        public virtual double GeneralTotal { get; set; }

        [CRMDisplayName(LangCRMCustomization.OrderTotalWeight)]
        public virtual double TotalWeight { get; set; }
    }
}
