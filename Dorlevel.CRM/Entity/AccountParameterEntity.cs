using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// An account's value of a ParameterTypeEnum setting: the number of the chosen option.
    /// </summary>
    public class AccountParameterEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int AccountId { get; set; }
        public virtual byte ParameterTypeByte { get; set; }
        public virtual byte Value { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
