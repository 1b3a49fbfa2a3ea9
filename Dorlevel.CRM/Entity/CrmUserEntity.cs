using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Authorization2.Base;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The party as the user that authorization checks run for.
    /// </summary>
    public class CrmUserEntity : NEntity, IUser
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }

        public override string EID { get { return Id.ToString(); } }
    }
}
