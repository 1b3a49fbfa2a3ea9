using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A kind of activity (visit, call, ...) that events refer to.
    /// </summary>
    public class EventDefEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
