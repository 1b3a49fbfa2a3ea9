using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum BELRORA_MasterProjectStatusEnum : byte
    {
        #region "NDB VALUES"
        [CRMDisplayName(LangCRM.Enum_ProjectPotentialStatu_Open)]
        Open = 1,
        [CRMDisplayName(LangCRM.Enum_ProjectPotentialStatu_Won)]
        Won = 2,
        [CRMDisplayName(LangCRM.Enum_ProjectPotentialStatu_Lost)]
        Lost = 3,
        #endregion
    }
}
