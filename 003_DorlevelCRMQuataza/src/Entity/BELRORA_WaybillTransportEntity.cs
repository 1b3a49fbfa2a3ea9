using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Transport details of a delivery, the result row of the named query WSP_NAKLIYEBILGILERI.
    /// </summary>
    public class BELRORA_WaybillTransportEntity : NEntity
    {
        public override string EID
        {
            get { return ""; }
        }
    }
}
