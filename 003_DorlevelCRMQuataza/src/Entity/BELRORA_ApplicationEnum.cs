using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ApplicationEnum : byte
    {
        #region "NDB VALUES"
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_Application_BELRORACompleted)]
        [NDBValue((byte)1)]
        BELRORACompleted = 1,
        [NDBValue((byte)2)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_Application_BELRORAContinuing)]
        BELRORAContinuing = 2,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_Application_BELRORAStopped)]
        [NDBValue((byte)3)]
        BELRORAStopped = 3,

        #endregion
    }
}
