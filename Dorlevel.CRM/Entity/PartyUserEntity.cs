using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// Makes the party UserId a member of the group party GroupId.
    /// </summary>
    public class PartyUserEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int UserId { get; set; }
        public virtual PartyEntity User { get; set; }
        public virtual int GroupId { get; set; }
        public virtual PartyEntity Group { get; set; }

        /// <summary>
        /// The user's sign-in name.
        /// </summary>
        public virtual string Username { get { return User != null ? User.UserName : null; } }

        public override string EID { get { return Code.ToString(); } }
    }
}
