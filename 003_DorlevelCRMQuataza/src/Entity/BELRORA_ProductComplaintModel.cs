using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
	/// <summary>
	/// Lookup row for kinds of product complaint, keyed by ProComplaintId.
	/// </summary>
	public class BELRORA_ProductComplaintEntity : NEntity
	{
        /// <summary>
        /// Key text is ProComplaintId as a decimal string; an unsaved row gives "0".
        /// </summary>
        public override string EID
        {
            get { return (ProComplaintId.ToString()); }
        }
		
		public virtual int ProComplaintId
		{
			get;
            set;
		}
        		
		public virtual string ProComplaintDesc
		{
			get;
            set;
		}
	}
	
	public class NEnumBELRORA_ProductComplaint : NEnumStringType<BELRORA_ProductComplaintEnum>
	{
	
	}
}
