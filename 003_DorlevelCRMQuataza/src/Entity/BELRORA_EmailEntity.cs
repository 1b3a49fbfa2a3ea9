using System;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    [Serializable]
    public class BELRORA_EmailEntity : NEntity
    {
        public virtual string RegionCode { get; set; }

        public virtual string Email { get; set; }

        public virtual string Description { get; set; }

        public override string EID
        {
            // Region code and address are joined with no separator. A null part contributes
            // nothing.
            get { return this.RegionCode + this.Email; }
        }

        /// <summary>
        /// The key is RegionCode and Email together (the mapping's composite id), so two rows are
        /// equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_EmailEntity;
            return other != null && other.RegionCode == RegionCode && other.Email == Email;
        }

        public override int GetHashCode()
        {
            return (RegionCode ?? "").GetHashCode() ^ (Email ?? "").GetHashCode();
        }
    }
}
