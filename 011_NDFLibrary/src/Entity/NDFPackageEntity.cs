/*
 * Data entity for an NDF package, holding its menu, an active flag, and insert and update stamp
 * fields.
 */
using System;
using NDF.Build.Menu;
using Dorlevel.Framework.Entity;

namespace NDF.Library.Entity
{
    public class NDFPackageEntity : NEntity, IHaveStamp
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Guid { get; set; }
        public string Description { get; set; }
        public NDFMenu Menu { get; set; }
        public bool Active { get; set; }

        public DateTime? InsertDate { get; set; }
        public string InsertedBy { get; set; }
        public bool NoAutoStamp { get; set; }
        public DateTime? UpdateDate { get; set; }
        public string UpdatedBy { get; set; }

        /// <summary>
        /// The entity ID is the integer Id as text, so a package whose Id is still 0 yields "0".
        /// </summary>
        public override string EID { get { return Id.ToString(); } }
    }
}
