using System;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// A sign-in or sign-out of a party; LogTypeByte holds an AdminLogTypeEnum.
    /// </summary>
    public class AdminLogEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual int PartyId { get; set; }
        public virtual DateTime LogDate { get; set; }
        public virtual byte LogTypeByte { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
