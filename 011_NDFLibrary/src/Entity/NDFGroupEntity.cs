/*
 * Group entity implementing IGroup, with its user-group links in UserGroups and its identity taken
 * from the nullable Id.
 */
using System.Collections.Generic;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Entity.Authorization2;
using Dorlevel.Framework.Entity.Authorization2.Base;

namespace NDF.Library.Entity
{
    public class NDFGroupEntity : NEntity, IGroup, System.IEquatable<NDFGroupEntity>
    {
        public virtual int? Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description  { get; set; }
        
        public virtual IList<IUserGroup> UserGroups { get; set; }

        public override string EID
        {
            // A null, zero or negative Id gives a null EID; Id 5 gives "5".
            get { return (Id > 0) ? Id.ToString() : null; }
        }

        /// <summary>
        /// NDFGroupEntity sınıfının Equals metodu IEquatable arayüzü ile tip kontoluna uygun olarak değiştirilmiştir.
        /// <see cref="NDFGroupEntity"/>
        /// </summary>
        public virtual bool Equals(NDFGroupEntity other)
        {
            if (other.NotAssigned())
                return false;

            // Compares Id only, and two null Ids count as equal, so any two unsaved groups are
            // equal.
            if (other.Id == this.Id)
                return true;

            return false;
        }

    }
}
