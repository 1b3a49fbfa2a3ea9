/*
 * A customer group row identified by its string Code. It has name, optional business and branch
 * codes, and insert and last-change user names and dates.
 */
using System;

using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;

using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.Common.Mvc.Controls.Model;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.DefinitionsDetail;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_CustomerGroupEntity : NEntity
    {
        /// <summary>
        /// Code is already a string, so EID is Code itself. A null Code makes this getter throw
        /// NullReferenceException.
        /// </summary>
        public override string EID{ get { return Code.ToString(); } }

        public virtual string Code { get; set; }
        public virtual string Name { get; set; }
        public virtual int? BusinessCode { get; set; }
        public virtual int? BranchCode { get; set; }
        /// <summary>
        /// The users are kept as strings here, while other entities in this namespace use int user
        /// ids.
        /// </summary>
        public virtual string InsertUser { get; set; }
        public virtual string LastUser { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual DateTime? LastDate { get; set; }
    }
}
