using System;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.Framework.Resource;
using System.Collections.Generic;
using Dorlevel.Framework.Utils.NToolkit;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Model
{
    /// <summary>
    /// The whole basket is stored as XML in BELRORA_BasketEntity.XmlData. Renaming or removing a
    /// property changes what saved baskets read back.
    /// </summary>
    [Serializable]
    public class BasketContainer
    {
        /// <summary>
        /// All three parts start non-null, so a fresh container serializes without null checks.
        /// Setters can still replace them with null.
        /// </summary>
        public BasketContainer()
        {
            Header = new HeaderInfo();
            Totals = new TotalInfo();
            Products = new List<ProductInfo>();
        }

        public HeaderInfo Header { get; set; }
        public TotalInfo Totals { get; set; }
        public List<ProductInfo> Products { get; set; }

        public string Serialize()
        {
            return Serializer.XmlSerialize(this);
        }
    }

    /// <summary>
    /// Rate and Price are stored side by side; nothing here derives one from the other.
    /// </summary>
    [Serializable]
    public class Discount
    {
        public int Id { get; set; }
        public double Rate { get; set; }
        public double Price { get; set; }
        public string Description { get; set; }
    }
    
    /// <summary>
    /// This class is non-generic, so it does not clash with KeyValuePair&lt;TKey,TValue&gt; from
    /// System.Collections.Generic. Value is typed object, so any type can be stored.
    /// </summary>
    [Serializable]
    public class KeyValuePair
    {
        public string Key { get; set; }
        public object Value { get; set; }
    }

    [Serializable]
    public abstract class BaseInfo
    {
        /// <summary>
        /// Params and Discounts start empty, so headers, totals and products never begin with null
        /// lists.
        /// </summary>
        protected BaseInfo()
        {
            Params = new List<KeyValuePair>();
            Discounts = new List<Discount>();
        }

        /// <summary>
        /// Malzeme koşul üzerine göre aldığı ek arama sonuçlarına göre
        /// set edilebilsin diye oluşturuldu
        /// </summary>
        public List<KeyValuePair> Params { get; set; }

        public List<Discount> Discounts { get; set; }
    }

    /// <summary>
    /// Totals are stored as given. Nothing in this class adds up the product lines or the discount
    /// fields.
    /// </summary>
    [Serializable]
    public class TotalInfo : BaseInfo
    {
        /// <summary>
        /// Siparişteki malzeme(ürün) indirimlerinin 1. indirim toplamı
        /// </summary>
        public double Discount1Total { get; set; }

        /// <summary>
        /// Siparişteki malzeme(ürün)
        /// indirimlerinin 2. indirim toplamı </summary>
        public double Discount2Total { get; set; }

        /// <summary>
        /// Siparişteki malzeme(ürün) indirimlerinin 3. indirim toplamı
        /// </summary>
        public double Discount3Total { get; set; }

        /// <summary>
        /// Siparişteki tüm indirimlerin toplamı
        /// </summary>
        public double DiscountTotal { get; set; }

        /// <summary>
        /// Siparişin indirimsiz brüt tutarı
        /// </summary>
        public double GrossTotal { get; set; }

        /// <summary>
        /// Siparişin indirimli net tutarı
        /// </summary>
        public double Subtotal { get; set; }

        /// <summary>
        /// KDV Dhl malzemeler üzerinden hesaplandığı için aynen.. :)
        /// </summary>
        public double VatTotal { get; set; }

        /// <summary>
        /// Siparişin genel toplamı, indirimsiz brüt tutar + KDV tutarı + Kargo, yurtdışı siparişlerde kur farkı vb.
        /// </summary>
        public double GeneralTotal { get; set; }

        /// <summary>
        /// Siparişin kargo toplamı
        /// </summary>
        public double ShippingTotal { get; set; }

        /// <summary>
        /// Optimizasyon sayfasında hesaplanması gereken aralık geçilmişse net ödenecek ücretin üzerine eklemek için geçiçi olarak tutuldu.
        /// </summary>
        public double WeightTotal { get; set; }
    }

    /// <summary>
    /// One basket line. TotalPrice, NetPrice and the discounts are stored values, not computed
    /// here.
    /// </summary>
    [Serializable]
    public class ProductInfo : BaseInfo
    {
        /// <summary>
        /// Malzemenin id bilgisi, ürün detay sayfası için bulunulabilir
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// Malzemenin sıra bilgisi
        /// </summary>
        public int Sequence { get; set; }

        /// <summary>
        /// Malzeme kodu
        /// </summary>
        public string ProductCode { get; set; }

        /// <summary>
        /// Malzeme adı
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// Sepetteki miktar
        /// </summary>
        public double Quantity { get; set; }

        /// <summary>
        /// Sipariş parti miktarı
        /// </summary>
        public double LotSize { get; set; }

        /// <summary>
        /// Ölçü birimi
        /// </summary>
        public string ScaleUnit { get; set; }

        /// <summary>
        /// Material Group. Malzemenin iliştikten aldığı malzeme grubu
        /// </summary>
        public string MaterialGroup { get; set; }

        public YesNo IsFixedTerm { get; set; }

        /// <summary>
        /// Computed on each read from the current language resource; nothing is stored for it.
        /// </summary>
        public string IsFixedTermDisplay { get { return NLanguageResource.Translate(IsFixedTerm); } }

        /// <summary>
        /// DueDayByCondition is a plain int that defaults to 0. DueDay is nullable, so "not set"
        /// stays distinct from zero.
        /// </summary>
        public int DueDayByCondition { get; set; }
        public int? DueDay { get; set; }
        public YesNo ZD6A { get; set; }

        public string ZD6ADisplay { get { return NLanguageResource.Translate(ZD6A); } }

        /// <summary>
        /// Ek Vade kullanıcı vade ek
        /// </summary>
        public int ExtraDueDay { get; set; }

        /// <summary>
        /// Hesaplanan vade tarihi
        /// </summary>
        public DateTime? DueDate { get; set; }

        /// <summary>
        /// Kur adI: USD, EUR, GBP vb.
        /// </summary>
        public string FxName { get; set; }

        /// <summary>
        /// Kurlu fiyat
        /// </summary>
        public double FxPrice { get; set; }

        /// <summary>
        /// Malzeme birim fiyatı
        /// </summary>
        public double UnitPrice { get; set; }

        /// <summary>
        /// Malzeme indirimleri sonrası net fiyat
        /// </summary>
        public double NetPrice { get; set; }

        /// <summary>
        /// Malzeme net fiyat * miktar
        /// </summary>
        public double TotalPrice { get; set; }

        /// <summary>
        /// Doldurulacak kdv oranı
        /// </summary>
        public double VatRate { get; set; }

        /// <summary>
        /// Hesaplanan ilk indirim
        /// </summary>
        public double Discount1 { get; set; }

        /// <summary>
        /// Arama sonucu sorgu ile dönen indirim
        /// </summary>
        public double Discount2ByCondition { get; set; }
        /// <summary>
        /// Kullanıcının düzeltebileceği 2. indirim
        /// </summary>
        public double Discount2 { get; set; }
        public double ZD64 { get; set; }
        public double ZD66 { get; set; }
        public double Discount3 { get; set; }

        /// <summary>
        /// Malzeme birim ağırlığı
        /// </summary>
        public double UnitWeight { get; set; }

        /// <summary>
        /// Malzeme toplam kargo ücreti
        /// </summary>
        public double ShippingTotal { get; set; }

        /// <summary>
        /// Malzemenin renkli olup olmadığı bilgisi, iliştikten gelir
        /// </summary>
        public YesNo IsColor { get; set; }

        /// <summary>
        /// Same as the other Display properties: translated from IsColor on every read.
        /// </summary>
        public string IsColorDisplay
        {
            get
            {
                return NLanguageResource.Translate(IsColor);
            }
        }

        /// <summary>
        /// Partinumarası
        /// </summary>
        public string PartyNo { get; set; }

        /// <summary>
        /// Üretim tarihi, minimumtekliftarihi
        /// </summary>
        public DateTime? ProductionDate { get; set; }

        /// <summary>
        /// Malzemenin yaptığı işlerin maelez bilgisi
        /// </summary>
        public string Description { get; set; }
    }

    /// <summary>
    /// OrderNo is the key WBasketBL uses to update and activate a basket, and PartyId is copied
    /// into the stored row on save.
    /// </summary>
    [Serializable]
    public class HeaderInfo : BaseInfo
    {
        /// <summary>
        /// Siparişi veren firma nin accout id
        /// </summary>
        public int AccountId { get; set; }

        /// <summary>
        /// Spariş partid
        /// </summary>
        public int PartyId { get; set; }

        /// <summary>
        /// Sipariş id
        /// </summary>
        public int OrderId { get; set; }
        public string OrderNo { get; set; }

        /// <summary>
        /// Sipariş projectid eko3 no
        /// </summary>
        public int? ProjectId { get; set; }
        /// <summary>
        /// Non-nullable ids read 0 when never assigned.
        /// </summary>
        public int CustomerId { get; set; }
        public string CustomerCode { get; set; }
        public int DeliveryCustomerId { get; set; }
        public string DeliveryCustomerCode { get; set; }
        public bool IsEtic { get; set; }
        public bool IsContinueWork { get; set; }
        public DeliveryCondition DeliveryCondition { get; set; }
        public string OrderNote { get; set; }
        public bool IsVatIncluded { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
