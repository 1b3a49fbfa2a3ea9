/*
 * Holds one delivery address: a name, address code and text, a contact person, email and phone,
 * and city and district references stored both as nullable ids and as objects. EID is the int Code
 * as text.
 */
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{	
	public class BELRORA_DeliveryAddressEntity : NEntity
	{
		#region Properties
		public virtual int Code
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.Name)]
		public virtual string Name
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.AddressCode)]
		public virtual string AddressCode
		{
			get;
			set;
		}
		
		/// <summary>
		/// CityId and City, like DistrictId and District, are set independently. The class does not
		/// derive one from the other, and both ids may be null.
		/// </summary>
		public virtual int? CityId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.City)]
		[SkipValidation]
		public virtual CityEntity City
		{
			get;
			set;
		}
		
		public virtual int? DistrictId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.District)]
		[SkipValidation]
		public virtual DistrictEntity District
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.Address)]
		public virtual string Address
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.AuthorizedPerson)]
		public virtual string AuthorizedPerson
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.Email)]
		public virtual string Email
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.Phone)]
		public virtual string Phone
		{
			get;
			set;
		}
		#endregion Properties

        public override string EID
        {
            // A new instance whose Code is still 0 gives "0".
            get { return Code.ToString(); }
        }
	}
}
