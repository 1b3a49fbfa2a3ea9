/*
 * Holds one status lookup row with an int id and a description.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
	public class BELRORA_StatusEntity : NEntity
	{
        public override string EID
        {
            get { return (StatusId.ToString()); }
        }
		
		public virtual int StatusId
		{
			get;
            set;
		}
        		
		public virtual string StatusDesc
		{
			get;
            set;
		}
	}
	
	/// <summary>
	/// This enum-string type wraps BELRORA_ComplaintStatusEnum, the same enum that the complaint's
	/// Status property uses.
	/// </summary>
	public class NEnumBELRORA_Status : NEnumStringType<BELRORA_ComplaintStatusEnum>
	{
	
	}
}
