/*
 * Holds one promo card request: a spec type with a free-text other value, a quantity and delivery
 * name, a size with its measurement, request and approval dates, a status and the requesting user.
 * Most numbers and dates are nullable. EID is PromoCardId as text.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;


namespace Dorlevel.CRM.Quataza.Entity
{	
	public class BELRORA_PromoCardRequestEntity : NEntity
	{
		public override string EID
		{
			get { return (PromoCardId.ToString()); }
		}
		
		public virtual int PromoCardId
		{
			get;
			set;
		}

		public virtual Nullable<int> PromoCardTypeId
		{
			get;
			set;
		}

		[CRMDisplayName(LangCRMCustomization.SpecType)]
		public virtual string SpecType
		{
			get;
			set;
		}
		
		public virtual string SpecTypeOther
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.Quantity)]
		public virtual Nullable<int> Quantity
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.DeliveryName)]
		public virtual string DeliveryName
		{
			get;
			set;
		}
		
		/// <summary>
		/// StatusId and ApprovalStatus are stored separately, and the class does not derive the
		/// text from the id.
		/// </summary>
		public virtual Nullable<int> StatusId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.ApprovalStatus)]
		public virtual string ApprovalStatus
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.RequestDate)]
		public virtual Nullable<DateTime> RequestDate
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.ApprovalDate)]
		public virtual Nullable<DateTime> ApprovalDate
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.Measurement)]
		public virtual string Measurement
		{
			get;
			set;
		}
		
		/// <summary>
		/// Width and Height are nullable ints with no range check here, and Measurement is free
		/// text kept beside them.
		/// </summary>
		[CRMDisplayName(LangCRMCustomization.PromoCardWidth)]
		public virtual Nullable<int> Width
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.PromoCardHeight)]
		public virtual Nullable<int> Height
		{
			get;
			set;
		}
		
		/// <summary>
		/// InsertUserId and InsertUserName are independent, and nothing here looks up the name from
		/// the id.
		/// </summary>
		public virtual Nullable<int> InsertUserId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.InsertUserName)]
		public virtual string InsertUserName
		{
			get;
			set;
		}
	}
}
