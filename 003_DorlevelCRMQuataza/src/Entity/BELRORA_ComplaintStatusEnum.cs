using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ComplaintStatusEnum : byte
    {
        #region "NDB VALUES"
        [NDBValue((byte)1)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintStatus_BELRORANew)]
        BELRORANew = 1,
        [NDBValue((byte)2)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintStatus_BELRORAExamining)]
        BELRORAExamining = 2,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintStatus_BELRORAEnded)]
        [NDBValue((byte)3)]
        BELRORAEnded = 3,
        [NDBValue((byte)4)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintStatus_BELRORARejected)]
        BELRORARejected = 4,
        [NDBValue((byte)5)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ComplaintStatus_BELRORAClosed)]
        BELRORAClosed = 5,
        #endregion
    }
}
