/*
 * Tells a new-build project from a renovation; byte-backed with values 1 and 2, each tagged with a
 * LangCRMCustomization display-name entry.
 */
using System.ComponentModel.DataAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ProjectStructureTypeEnum : byte
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.NewProject)]
        NewProject = 1,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Renovation)]
        Renovation = 2
    }
}
