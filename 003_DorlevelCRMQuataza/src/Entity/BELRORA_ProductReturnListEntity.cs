using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Flat product return row for the lists: reseller and inserting user appear as plain strings,
    /// not as linked entities.
    /// </summary>
    public class BELRORA_ProductReturnListEntity : NEntity
    {
        public override string EID
        {
            get { return Code.ToString(); }
        }

        public virtual int Code { get; set; }

        public virtual int? ComplaintId { get; set; }

        [CRMDisplayName(LangCRM.ResellerCustomer)]
        public virtual string ResellerCustomerName { get; set; }

        public virtual string Telephone { get; set; }

        public virtual string ContactPerson { get; set; }

        public virtual byte StatusByte { get; set; }

        [CRMDisplayName(LangCRM.Status)]
        public virtual string Status
        {
            get { return LangTranslator.CrmLangTranslate((BELRORA_ProductReturnEntity.StatusEnum)StatusByte); }
        }

        public virtual int? InsertUserId { get; set; }

        [CRMDisplayName(LangCRM.InsertDate)]
        public virtual DateTime? InsertDate { get; set; }

        [CRMDisplayName(LangCRM.InsertUserName)]
        public virtual string InsertUserName { get; set; }
    }
}
