/*
 * User entity that meets the authorization user contract with an id, a name, a description and a
 * group list.
 */
using System.Collections.Generic;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Authorization2.Base;

namespace NDF.Library.Entity
{
    public class NDFUserEntity : NEntity, IUser
    {
        public virtual int? Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        /// <summary>
        /// Id is nullable, so a user without an Id gives an empty EID string.
        /// </summary>
        public override string EID
        {
            get { return Id.ToString(); }
        }

        public virtual IList<IUserGroup> Groups { get; set; }
    }
}
