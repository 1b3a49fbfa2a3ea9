/*
 * Bundles what a project grid needs in one object: its name, a status list string, an extra-fields
 * flag and one page of project rows. EID is the same constant for every instance.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess.Result;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_CompositeGridEntity : NEntity
    {
        public virtual string GridName { get; set; }
        public virtual string StatusList { get; set; }
        public virtual bool ShowExtFields { get; set; }
        public virtual Dorlevel.Framework.Core.DataAccess.Result.PageOf<BELRORA_ProjectEntity> PageOf { get; set; }
        public override string EID
        {
            get { return ""; }
        }
    }
}
