/*
 * Holds a party's sign-in, role and placement data. PartyId and ActivationStatus are views over
 * Code and ActivationStatusByte, so each pair shares one stored value.
 */
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.CRM.Entity.Enum;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A user of the CRM, or a group that users belong to (PartyUserEntity). Code is the party id.
    /// </summary>
    public class PartyEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int PartyId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual string NameSurname { get; set; }
        public virtual string UserName { get; set; }

        /// <summary>
        /// The hex SHA-512 of the password (CRMSecurity.CalculateSha512).
        /// </summary>
        public virtual string PartyPass { get; set; }

        public virtual byte ActivationStatusByte { get; set; }

        /// <summary>
        /// Any byte casts to the enum, including values with no named member. A stored value
        /// outside PartyActivationStatusEnum therefore reads back unchanged as a number.
        /// </summary>
        public virtual PartyActivationStatusEnum ActivationStatus
        {
            get { return (PartyActivationStatusEnum)ActivationStatusByte; }
            set { ActivationStatusByte = (byte)value; }
        }

        /// <summary>
        /// AccountId and Account, like NodeId and Node, are separate auto-properties, and changing
        /// one does not update the other.
        /// </summary>
        public virtual int? AccountId { get; set; }
        public virtual AccountEntity Account { get; set; }
        public virtual int? NodeId { get; set; }
        public virtual NodeEntity Node { get; set; }
        public virtual bool IsAdmin { get; set; }
        public virtual bool IsTechnicalAdmin { get; set; }
        public virtual bool GoogleUser { get; set; }
        public virtual string EmailForMailBox { get; set; }
        public virtual string ImagePath { get; set; }
        public virtual string ExternalRef { get; set; }
        /// <summary>
        /// Nullable, while LogonDetail.Perspective is a plain byte, so copying it there needs a
        /// value for null.
        /// </summary>
        public virtual byte? PerspectiveByte { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
