using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The addresses (separated by ';') that get a copy of a party's mails of one ObjectTypeCCMailEnum kind.
    /// </summary>
    public class CCMailEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int PartyId { get; set; }
        public virtual byte ObjectTypeByte { get; set; }
        public virtual string CCMails { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
