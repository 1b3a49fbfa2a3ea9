/*
 * Classifies a project by kind of building, with values 1 to 8 on a byte backing; zero matches no
 * member.
 */
using System.ComponentModel.DataAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ProjectTypeEnum : byte
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Hotel)]
        Hotel = 1,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.SiteBlock)]
        SiteBlock = 2,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.SiteVilla)]
        SiteVilla = 3,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Apartment)]
        Apartment = 4,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.PublicInstitution)]
        PublicInstitution = 5,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Hospital)]
        Hospital = 6,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.IndustrialOrganization)]
        IndustrialOrganization = 7,
        /// <summary>
        /// Other, the catch-all at 8, takes its display name from the shared LangCRM resource
        /// class, while every other member here uses LangCRMCustomization.
        /// </summary>
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRM.Other)]
        Other = 8
    }
}
