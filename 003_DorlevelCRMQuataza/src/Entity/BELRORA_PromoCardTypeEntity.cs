/*
 * Maps a promo card type row, keyed by TypeId, which as text is its id and whose TypeDesc holds
 * the text. It also declares a string-type wrapper over PromoCardTypeEnum.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_PromoCardTypeEntity : NEntity
    {
        public BELRORA_PromoCardTypeEntity()
        {}

        public override string EID
        {
            // TypeId 2 gives id "2".
            get { return TypeId.ToString(); }
        }

        public virtual int TypeId { get; set; }
        public virtual string TypeDesc { get; set; }
    }

    public class NEnumPromoCardType : NEnumStringType<PromoCardTypeEnum>
    {
        public NEnumPromoCardType()
        { }
    }
}
