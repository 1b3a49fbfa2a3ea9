/*
 * A flat row of string values, identified by CariKod. It holds account, bank, order, transaction,
 * card, instalment, total and registry fields for display. No value is parsed or computed.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Entity.DefinitionsDetail;

using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;




namespace Dorlevel.CRM.Quataza.Entity
{
    public class Belrora_PaymentSuccessDisplayEntity : NEntity
    {
        public Belrora_PaymentSuccessDisplayEntity() { }

    public override string EID
    {
            // EID is CariKod as stored, so a null CariKod gives a null EID.
            get{return this.CariKod;}
        }

        public virtual string CariKod { get; set; }

        public virtual string CariIsim { get; set; }

        public virtual string Banka { get; set; }

        public virtual string BankaOperasyonNumarasi { get; set; }

        public virtual string SiparisNumarasi { get; set; }

        /// <summary>
        /// Kept as text; no date parsing is done here.
        /// </summary>
        public virtual string IslemTarihi { get; set; }
        
        public virtual string KKNumarasi { get; set; }

        public virtual string  KKSahibi { get; set; }

        /// <summary>
        /// The count and total are strings too, so any sums need parsing first.
        /// </summary>
        public virtual string TaksitSayisi { get; set; }

        public virtual string ToplamTutar { get; set; }

        public virtual string MersisNo { get; set; }


    }
}
