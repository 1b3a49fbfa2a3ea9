using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_ApplicationSurfaceEnum : byte
    {
        #region "NDB VALUES"
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ApplicationSurface_BELRORABrick)]
        [NDBValue((byte)1)]
        BELRORABrick = 1,
        [NDBValue((byte)2)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ApplicationSurface_BELRORAGasConcrete)]
        BELRORAGasConcrete = 2,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ApplicationSurface_BELRORAExposedConcrete)]
        [NDBValue((byte)3)]
        BELRORAExposedConcrete = 3,
        [NDBValue((byte)4)]
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ApplicationSurface_BELRORAPlaster)]
        BELRORAPlaster = 4,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ApplicationSurface_BELRORAWallboard)]
        [NDBValue((byte)5)]
        BELRORAWallboard = 5,
        [CRMDisplayName(LangCRMCustomization.Enum_BELRORA_ApplicationSurface_BELRORAWhiteWash)]
        [NDBValue((byte)6)]
        BELRORAWhitewash = 6,

        #endregion
    }
}
