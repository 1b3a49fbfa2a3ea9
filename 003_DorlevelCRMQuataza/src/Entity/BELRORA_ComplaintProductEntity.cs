/*
 * Links one product to one complaint with the details of its use: production and application
 * dates, used and remaining amounts, colour, charge number and application area. ComplaintId and
 * ProductId together identify the row. EID joins them, and Equals and GetHashCode compare only
 * those two fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{	
	public class BELRORA_ComplaintProductEntity : NEntity
	{
		#region Properties
		public virtual int ComplaintId
		{
			get;
			set;
		}
		
		public virtual BELRORA_ComplaintEntity Complaint
		{
			get;
			set;
		}
		/// <summary>
		/// ProductId carries NRequired, but as a non-nullable int it cannot be null, and an unset
		/// value reads 0.
		/// </summary>
		[NRequired]
		public virtual int ProductId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.ProductId)]
		public virtual ProductSimpleEntity Product
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.ProductionDate)]
		public virtual DateTime? ProductionDate
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.ApplicationDate)]
		public virtual DateTime? ApplicationDate
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.UsedAmount)]
		public virtual double? UsedAmount
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.Color)]
		public virtual string Color
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.ChargeNoForComplaint)]
		public virtual string ChargeNo
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.ApplicationArea)]
		public virtual string ApplicationArea
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.RemainedAmount)]
		public virtual double? RemainedAmount
		{
			get;
			set;
		}
		#endregion Properties

        public override string EID
        {
            get
            {
                // The two ids are concatenated with no separator, so ComplaintId 12 and ProductId
                // 3 give "123".
                return ComplaintId.ToString() + ProductId.ToString();
            }
        }

		/// <summary>
		/// The key is ComplaintId and ProductId together (the mapping's composite id), so two rows are
		/// equal when both match.
		/// </summary>
		public override bool Equals(object obj)
		{
		    var other = obj as BELRORA_ComplaintProductEntity;
		    return other != null && other.ComplaintId == ComplaintId && other.ProductId == ProductId;
		}

		/// <summary>
		/// Int32.GetHashCode returns the value itself, so the hash is ComplaintId XOR ProductId: 5
		/// and 3 give 6. It uses the same two fields as Equals, so equal rows hash alike.
		/// </summary>
		public override int GetHashCode()
		{
		    return ComplaintId.GetHashCode() ^ ProductId.GetHashCode();
		}
	}
}
