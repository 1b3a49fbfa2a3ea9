using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Flat wish, suggestion or opinion row for the lists: the inserting user appears as a plain
    /// name.
    /// </summary>
    public class BELRORA_WishSuggestOpinionListEntity : NEntity
    {
        public override string EID
        {
            get { return Code.ToString(); }
        }

        public virtual int Code { get; set; }

        public virtual ReasonWishSuggestOpinionEnum ReasonId
        {
            get { return (ReasonWishSuggestOpinionEnum)System.Enum.ToObject(typeof(ReasonWishSuggestOpinionEnum), this.ReasonByte); }
        }

        public virtual byte ReasonByte { get; set; }

        public virtual string StrReasonId { get { return LangTranslator.CrmLangTranslate(ReasonId); } }

        public virtual int UnitId { get; set; }

        public virtual string Subject { get; set; }

        public virtual int? InsertUserId { get; set; }

        [CRMDisplayName(LangCRM.InsertDate)]
        public virtual DateTime? InsertDate { get; set; }

        [CRMDisplayName(LangCRM.InsertUserName)]
        public virtual string InsertUserName { get; set; }
    }
}
