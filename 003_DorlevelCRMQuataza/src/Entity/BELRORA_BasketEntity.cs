/*
 * Holds one basket row for a party: an integer Id, the PartyId, an OrderNo, the basket contents as
 * XmlData text and an optional Active flag, plus insert and last-change user and date stamps and
 * an AccountId.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Resource;
using System;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Sepet
    /// Quataza - CRM_BELRORA_BASKET
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_BasketEntity : NEntity, IHaveCRMStamp
    {
        public virtual int Id { get; set; }
        public virtual int PartyId { get; set; }
        public virtual string OrderNo { get; set; }
        public virtual string XmlData { get; set; }
        public virtual Nullable<bool> Active { get; set; }

        /// <summary>
        /// EID is Id written as decimal text, so a basket with Id 42 yields "42".
        /// </summary>
        public override string EID
        {
            get
            {
                return Id.ToString();
            }
        }

        public virtual bool NoAutoStamp { get; set; }

        /// <summary>
        /// These stamp properties are not virtual, unlike the columns above.
        /// </summary>
        public Nullable<int> LastUserId { get; set; }
        public Nullable<DateTime> LastDate { get; set; }
        public Nullable<int> InsertUserId { get; set; }
        public Nullable<DateTime> InsertDate { get; set; }
        public Nullable<int> AccountId { get; set; }
    }
}
