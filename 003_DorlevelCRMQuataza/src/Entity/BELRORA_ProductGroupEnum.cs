/*
 * Lists the product groups a record can belong to. Each member is tagged through
 * CRMDisplayNameAttribute with an entry of the LangCRMCustomization resource class. General, at 7,
 * is the one member without such a tag.
 */
using System.ComponentModel.DataAnnotations;

using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Backed by byte, so values here run 1 to 7 and zero matches no member; casting an unlisted
    /// number still yields a value that no name covers.
    /// </summary>
    public enum BELRORA_ProductGroupEnum : byte
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Etic)]
        Etic = 1,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.CeramicSutureCement)]
        CeramicSutureCement = 2,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.WaterIsolationRenovationCement)]
        WaterIsolationRenovationCement = 3,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.ExteriorPaintCovering)]
        ExteriorPaintCovering = 4,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.FloorSystems)]
        FloorSystems = 5,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.InteriorProducts)]
        InteriorProducts = 6,
        /// <summary>
        /// Not one product group but all of them; no display name, so it shows as its name.
        /// </summary>
        General = 7,
    }
}
