using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// One product line of a product return. Code stays null until the line is saved; lines of a
    /// return not yet saved are told apart by RecordPosition.
    /// </summary>
    public class BELRORA_ProductReturnProductEntity : NEntity
    {
        public override string EID
        {
            get { return Code.ToString(); }
        }

        public virtual int? Code { get; set; }

        public virtual int? ProductReturnId { get; set; }

        public virtual int? ProductId { get; set; }

        [CRMDisplayName(LangCRM.ProductId)]
        [SkipValidation]
        public virtual ProductSimpleEntity Product { get; set; }

        public virtual int? Quantity { get; set; }

        [CRMDisplayName(LangCRMCustomization.ProductionDate)]
        public virtual DateTime? ProductionDate { get; set; }

        public virtual string ColorPackage { get; set; }

        public virtual string ParcelNo { get; set; }

        /// <summary>
        /// Position of the line in the form's list; not stored.
        /// </summary>
        public virtual int RecordPosition { get; set; }
    }
}
