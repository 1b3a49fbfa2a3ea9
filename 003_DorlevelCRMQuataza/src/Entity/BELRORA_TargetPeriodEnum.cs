/*
 * Names three target periods, numbered 1 to 3 on a byte backing, each shown through its own
 * LangCRMCustomization display-name entry; no member holds zero.
 */
using System.ComponentModel.DataAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_TargetPeriodEnum : byte
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Period1)]
        Period1 = 1,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Period2)]
        Period2 = 2,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Period3)]
        Period3 = 3
    }
}
