/*
 * Maps a visit type lookup row in which TypeId, as text, is the entity id and TypeDesc holds its
 * text.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_VisitTypeEntity : NEntity
    {
        public BELRORA_VisitTypeEntity()
        { }

        public override string EID
        {
            get { return TypeId.ToString(); }
        }

        public virtual int TypeId { get; set; }
        public virtual string TypeDesc { get; set; }
    }
}
