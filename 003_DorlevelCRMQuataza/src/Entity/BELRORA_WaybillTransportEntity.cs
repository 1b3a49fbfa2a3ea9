using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Transport details of a delivery, the result row of the named query WSP_NAKLIYEBILGILERI.
    /// </summary>
    public class BELRORA_WaybillTransportEntity : NEntity
    {
        public virtual string DeliveryNo { get; set; }
        public virtual string Carrier { get; set; }
        public virtual string Plate { get; set; }
        public virtual string Driver { get; set; }
        public virtual string DriverPhone { get; set; }
        /// <summary>
        /// The day the vehicle left, as the ERP writes it (dd.mm.yyyy).
        /// </summary>
        public virtual string DepartureDate { get; set; }

        public override string EID
        {
            get { return ""; }
        }
    }
}
