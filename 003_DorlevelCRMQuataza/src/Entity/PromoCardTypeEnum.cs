using Dorlevel.Framework.Entity.Attributes;
#if NET5
using Newtonsoft.Json;
#endif


namespace Dorlevel.CRM.Quataza.Entity
{
    public enum PromoCardTypeEnum : byte
    {
        #region "NDB VALUES"
        [NDBValue((byte)1)]
        Promotion = 1,
        [NDBValue((byte)2)]
        NumberedCard = 2,
        [NDBValue((byte)3)]
        Canvas = 3,
        [NDBValue((byte)4)]
        Colouring = 4,
        [NDBValue((byte)5)]
        Plate = 5,

        #endregion
    }
}
