/*
 * A link row between a project and a product with a composite key. Equality and hashing use both
 * ids together.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.Common.Mvc.Controls.Model;
using Dorlevel.CRM.Entity.DefinitionsDetail;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectProduct3Entity : NEntity
    {
        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        public BELRORA_ProjectProduct3Entity() { }

        public virtual int ProjectId { get; set; }
        public virtual int ProductId { get; set; }


        public override string EID
        {
            // Concatenates the ids with no separator. Project 12 with product 3 and project 1 with
            // product 23 both give "123", but Equals still tells them apart.
            get { return ProjectId.ToString() + this.ProductId.ToString(); }
        }

        /// <summary>
        /// The key is ProjectId and ProductId together (the mapping's composite id), so two rows are
        /// equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_ProjectProduct3Entity;
            return other != null && other.ProjectId == ProjectId && other.ProductId == ProductId;
        }

        public override int GetHashCode()
        {
            // For int, GetHashCode is the value itself, so this is ProjectId XOR ProductId. Equal
            // pairs hash alike; pairs such as (5,5) and (7,7) both hash to 0, and Equals then
            // separates them.
            return ProjectId.GetHashCode() ^ ProductId.GetHashCode();
        }
    }
}
