using Dorlevel.CRM.Dto;
using System.Web.Mvc;
using Dorlevel.CRM.Dto.Common.Contact;
using Dorlevel.Framework.Utils.Extensions;
using SaleUtility;
using Dorlevel.CRM.Quataza.Entity;

namespace Dorlevel.CRM.Quataza.Dto
{
    // contact list ve eklentileri bir arada tutan DTO
    public class BELRORA_CompositeContactListDto : ModelDto
    {
        public virtual BELRORA_ContactListExtDto ContactListExt { get; set; } // Quataza - devamına ekleyilecek veriler
        public virtual ContactListDto ContactList { get; set; } // contact list'in kendisi

        /// <summary>
        /// Always an empty string, so the composite has no key of its own and all instances share
        /// it.
        /// </summary>
        public override object PrimaryKey
        {
            get
            { return ""; }
        }
    }
}
