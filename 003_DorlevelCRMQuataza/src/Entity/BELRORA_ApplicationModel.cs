/*
 * Holds one application lookup row, an int id with its description, and declares an enum-string
 * type over BELRORA_ApplicationEnum.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
	public class BELRORA_ApplicationEntity : NEntity
	{
        public override string EID
        {
            // EID is AppId as text, so a row with AppId 7 gives "7".
            get { return (AppId.ToString()); }
        }
		
		public virtual int AppId
		{
			get;
            set;
		}
        		
		public virtual string AppDesc
		{
			get;
            set;
		}
	}
	
	public class NEnumBELRORA_Application : NEnumStringType<BELRORA_ApplicationEnum>
	{
	
	}
}
