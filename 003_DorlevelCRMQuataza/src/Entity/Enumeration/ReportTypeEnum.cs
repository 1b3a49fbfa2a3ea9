/*
 * Enumerates the report types this customization offers: 26 int members numbered 1 to 26 without
 * gaps. Each member carries an NDBValue equal to its own number and a LangCRMCustomization
 * display-name entry whose key matches the member name. Adding a report type means taking the next
 * free number and keeping that same pairing of value, NDBValue and resource key.
 */
#region
using System;

using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Entity.Attributes;
#endregion
namespace Dorlevel.CRM.Quataza.Entity.Enumeration
{
    /// <summary>
    /// Every value is written out explicitly, so inserting or reordering members changes no
    /// existing number; a new member must pick a number not already used.
    /// </summary>
    [Serializable()]
    public enum ReportTypeEnum : int
    {
        /// <summary>
        /// Numbering starts at 1, so zero matches no report type and an unset int field maps to
        /// none of them.
        /// </summary>
        [NDBValue(1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORATodayOrder)]
        BELRORATodayOrder = 1,

        [NDBValue(2)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAPendingOrders)]
        BELRORAPendingOrders = 2,

        [NDBValue(3)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAInvoicedOrders)]
        BELRORAInvoicedOrders = 3,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORARegionalTargetActualSale)]
        [NDBValue(4)]
        BELRORARegionalTargetActualSale = 4,

        [NDBValue(5)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORADealerSales)]
        BELRORADealerSales = 5,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORACampaign)]
        [NDBValue(6)]
        BELRORACampaign = 6,

        [NDBValue(7)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAOpenInvoices)]
        BELRORAOpenInvoices = 7,

        [NDBValue(8)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORARisk)]
        BELRORARisk = 8,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORACheque)]
        [NDBValue(9)]
        BELRORACheque = 9,

        /// <summary>
        /// The all-orders and open-orders reports sit at 10 and 11, apart from the order reports at
        /// 1 to 3, because numbers follow the order members were added in this list.
        /// </summary>
        [NDBValue(10)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAAllOrders)]
        BELRORAAllOrders = 10,

        [NDBValue(11)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAOpenOrders)]
        BELRORAOpenOrders = 11,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAInvoices)]
        [NDBValue(12)]
        BELRORAInvoices = 12,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAWayBills)]
        [NDBValue(13)]
        BELRORAWayBills = 13,

        [NDBValue(14)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORACustomerTransaction)]
        BELRORACustomerTransaction = 14,

        /// <summary>
        /// This member has no BELRORA prefix but keeps the same value pairing.
        /// </summary>
        [NDBValue(15)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.WBRBA_BS)]
        WBRBA_BS = 15,

        /// <summary>
        /// Numbered 16, after WBRBA_BS, although it shares the BELRORACustomerTransaction stem with
        /// the member at 14.
        /// </summary>
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORACustomerTransactionForm)]
        [NDBValue(16)]
        BELRORACustomerTransactionForm = 16,

        [NDBValue(17)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAPaymentProgress)]
        BELRORAPaymentProgress = 17,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAPaymentMonitoring)]
        [NDBValue(18)]
        BELRORAPaymentMonitoring = 18,

        [NDBValue(19)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAExcelReports)]
        BELRORAExcelReports = 19,

        /// <summary>
        /// BELRORAPayment1 and BELRORAPayment2 are two distinct report types at 20 and 21, each
        /// with its own display-name entry.
        /// </summary>
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAPayment1)]
        [NDBValue(20)]
        BELRORAPayment1 = 20,

        [NDBValue(21)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAPayment2)]
        BELRORAPayment2 = 21,

        /// <summary>
        /// Member and resource key share the spelling Aggrement. The attribute names the resource
        /// property directly, so renaming that property means editing this line too.
        /// </summary>
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORABonusAggrement)]
        [NDBValue(22)]
        BELRORABonusAggrement = 22,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORABonusText)]
        [NDBValue(23)]
        BELRORABonusText = 23,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAEncouragementBonus)]
        [NDBValue(24)]
        BELRORAEncouragementBonus = 24,

        /// <summary>
        /// The last two members, 25 and 26, close the range; the next free number is 27.
        /// </summary>
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAVisitReport)]
        [NDBValue(25)]
        BELRORAVisitReport = 25,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.BELRORAProjectReport)]
        [NDBValue(26)]
        BELRORAProjectReport = 26,

    }
}
