/*
 * Holds one application surface lookup row, an int id with its description, and declares an
 * enum-string type over BELRORA_ApplicationSurfaceEnum.
 */
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.CRM.Quataza.Entity
{
	public class BELRORA_ApplicationSurfaceEntity : NEntity
	{
        public override string EID
        {
            // EID is AppSurfaceId as text, so a new row whose int is still 0 gives "0".
            get { return (AppSurfaceId.ToString()); }
        }
		
		public virtual int AppSurfaceId
		{
			get;
            set;
		}
        		
		public virtual string AppSurfaceDesc
		{
			get;
            set;
		}
	}
	
	public class NEnumBELRORA_ApplicationSurface : NEnumStringType<BELRORA_ApplicationSurfaceEnum>
	{
	
	}
}
