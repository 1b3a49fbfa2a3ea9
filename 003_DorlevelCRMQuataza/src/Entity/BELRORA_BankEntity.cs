/*
 * Holds a bank's integer id and name; EID is the id as text, so BankId 7 gives "7".
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    [Serializable]
    public class BELRORA_BankEntity : NEntity
    {
        public virtual int BankId { get; set; }

        public virtual string BankName { get; set; }

        public override string EID
        {
            get { return BankId.ToString(); }
        }
    }
}
