using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum VisitReasonResellerCustomerVisitEnum : byte
    {
        #region "NDB VALUES"
        [NDBValue((byte)1)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_Sale)]
        Sale = 1,
        [NDBValue((byte)2)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_ProductIntro)]
        ProductIntro = 2,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_NewProductIntro)]
        [NDBValue((byte)3)]
        NewProductIntro = 3,
        [NDBValue((byte)4)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_NewSiteProject)]
        NewWorksiteProject = 4,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_Collect)]
        [NDBValue((byte)5)]
        MoneyCollection = 5,
        [NDBValue((byte)6)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_EducationMeeting)]
        EducationMeeting = 6,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_TechnicalProblem)]
        [NDBValue((byte)7)]
        TechnicalProblem = 7,
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_ApplicationControl)]
        [NDBValue((byte)8)]
        ApplicationControl = 8,
        [NDBValue((byte)9)]
        [CRMDisplayName(LangCRMCustomization.Enum_VisitReasonResellerCustomerVisit_Other)]
        Other = 9,
        #endregion
    }
}
