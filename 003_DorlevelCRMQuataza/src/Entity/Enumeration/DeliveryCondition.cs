/*
 * Lists the ways an order is delivered. Each of the three int members carries an NDBValue equal to
 * its own number and a LangCRMCustomization display-name entry.
 */
#region Imports

using System;

using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Entity.Attributes;
using System.ComponentModel.DataAnnotations;

#endregion
namespace Dorlevel.CRM.Quataza.Entity.Enumeration
{
    /// <summary>
    /// Marked Serializable; ReportTypeEnum is the only other enum in these files with that mark.
    /// </summary>
    [Serializable()]
    public enum DeliveryCondition : int
    {
        [NDBValue(1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.CustomerDelivery)]
        CustomerDelivery = 1,

        [NDBValue(2)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.ShippedFromFactory)]
        ShippedFromFactory = 2,

        [NDBValue(3)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.TrainDelivery)]
        TrainDelivery = 3,
    }
}
