using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_PackageComplaintEnum : byte
    {
        #region "NDB VALUES"
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAIncompleteFilling)]
        BELRORAIncompleteFilling = 1,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORARipPackage)]
        BELRORARipPackage = 2,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAMissingProduct)]
        BELRORAMissingProduct = 3,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAPalePackage)]
        BELRORAPalePackage = 4,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAUnclearDateParcelNoProblem)]
        BELRORAUnclearDateParcelNoProblem = 5,

        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAStemBreakage)]
        BELRORAStemBreakage = 6,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAPalletProblem)]
        BELRORAPalletProblem = 7,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAWetPackage)]
        BELRORAWetPackage = 8,

        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORADirtyPackage)]
        BELRORADirtyPackage = 9,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAUnclearTag)]
        BELRORAUnclearTag = 10,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORATagAdhensionProblem)]
        BELRORATagAdhensionProblem = 11,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_PackageComplaint_BELRORAPackageExtraction)]
        BELRORAPackageExtraction = 12,
        #endregion
    }
}
