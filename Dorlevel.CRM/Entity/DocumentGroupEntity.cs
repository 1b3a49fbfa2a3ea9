using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A heading that attached documents can be filed under.
    /// </summary>
    public class DocumentGroupEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
