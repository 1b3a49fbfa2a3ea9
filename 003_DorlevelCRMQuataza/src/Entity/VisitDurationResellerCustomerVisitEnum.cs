using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum VisitDurationResellerCustomerVisitEnum : byte
    {
        #region "NDB VALUES"
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_10min)]
        [NDBValue((byte)1)]
        TenMin = 1,
        [NDBValue((byte)2)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_20min)]
        TwentyMin = 2,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_30min)]
        [NDBValue((byte)3)]
        ThirtyMin = 3,
        [NDBValue((byte)4)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_40min)]
        FourtyMin = 4,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_50min)]
        [NDBValue((byte)5)]
        FiftyMin = 5,
        [NDBValue((byte)6)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_60min)]
        SixtyMin = 6,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_70min)]
        [NDBValue((byte)7)]
        SeventyMin = 7,
        [NDBValue((byte)8)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_80min)]
        EightyMin = 8,
        [NDBValue((byte)9)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_90min)]
        NinetyMin = 9,
        [NDBValue((byte)10)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_100min)]
        HundredMin = 10,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_110min)]
        [NDBValue((byte)11)]
        HundredTenMin = 11,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_120min)]
        [NDBValue((byte)12)]
        HundredTwentyMin = 12,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitDurationResellerCustomerVisit_OverHundredTwentymin)]
        [NDBValue((byte)13)]
        OverHundredTwentyMin = 13,
        #endregion
    }
}
