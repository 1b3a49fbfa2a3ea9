using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_GroundPreparationEnum : byte
    {
        #region "NDB VALUES"
        [NDBValue((byte)1)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_GroundPreparation_BELRORALining)]
        BELRORALining = 1,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_GroundPreparation_BELRORAPaste)]
        [NDBValue((byte)2)]
        BELRORAPaste = 2,
        [NDBValue((byte)3)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_GroundPreparation_BELRORAIsolation)]
        BELRORAIsolation = 3,

        #endregion
    }
}
