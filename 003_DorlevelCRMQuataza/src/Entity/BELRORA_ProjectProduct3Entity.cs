using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.Common.Mvc.Controls.Model;
using Dorlevel.CRM.Entity.DefinitionsDetail;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectProduct3Entity : NEntity
    {
        public BELRORA_ProjectProduct3Entity() { }

        public virtual int ProjectId { get; set; }
        public virtual int ProductId { get; set; }


        /// <summary>
        /// Both ids are joined as text with no separator, e.g. ProjectId 12 and ProductId 3 give
        /// "123".
        /// </summary>
        public override string EID
        {
            get { return ProjectId.ToString() + this.ProductId.ToString(); }
        }
    }
}
