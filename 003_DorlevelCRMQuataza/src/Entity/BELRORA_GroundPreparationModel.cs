using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
	/// <summary>
	/// Lookup row for ground preparation choices, keyed by GroundPrepId.
	/// </summary>
	public class BELRORA_GroundPreparationEntity : NEntity
	{
        /// <summary>
        /// Key text is GroundPrepId as a decimal string; an unsaved row gives "0".
        /// </summary>
        public override string EID
        {
            get { return (GroundPrepId.ToString()); }
        }
		
		public virtual int GroundPrepId
		{
			get;
            set;
		}
        		
		public virtual string GroundPrepDesc
		{
			get;
            set;
		}
	}
	
	public class NEnumBELRORA_GroundPreparation : NEnumStringType<BELRORA_GroundPreparationEnum>
	{
	
	}
}
