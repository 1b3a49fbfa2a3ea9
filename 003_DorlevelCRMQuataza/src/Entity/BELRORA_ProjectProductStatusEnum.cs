/*
 * Open, won or lost state of a product within a project, byte-backed with values 1 to 3, shown
 * through entries from the shared LangCRM resources.
 */
using System.ComponentModel.DataAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ProjectProductStatusEnum : byte
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRM.Open)]
        Open = 1,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRM.Won)]
        Won = 2,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRM.LostStatus)]
        Lost = 3
    }
}
