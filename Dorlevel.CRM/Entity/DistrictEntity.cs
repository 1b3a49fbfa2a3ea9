/*
 * A district record; CityId may be null, and EID gives Code as text.
 */
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    public class DistrictEntity : NEntity
    {
        public virtual int Code { get; set; }
        public virtual string Name { get; set; }
        public virtual int? CityId { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
