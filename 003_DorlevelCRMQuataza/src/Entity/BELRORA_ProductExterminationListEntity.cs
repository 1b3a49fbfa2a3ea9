/*
 * A flat row for listing exterminations. It holds the ids plus ready-made text for status, unit,
 * customer, product and inserting user, instead of enums or object references. EID is
 * ExterminationId as text, and ExterminationDateStr formats the date for display.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
	public class BELRORA_ProductExterminationListEntity : NEntity
	{
		#region Properties
        
        public override string EID
        {
            get { return ExterminationId.ToString(); }
        }

        public virtual int ExterminationId
		{
			get;
			set;
		}
		
		public virtual int? ComplaintId
		{
			get;
			set;
		}

		[CRMDisplayName(LangCRMCustomization.ExterminationLocation)]
		public virtual string ExterminationLocation
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.ExterminationDate)]
		public virtual DateTime? ExterminationDate
		{
			get;
			set;
		}
		
		public virtual string ExterminationDateStr
		{
			get
            {
                // A null date gives "-". Otherwise the result is a two-digit day, a two-digit
                // month and a four-digit year joined by literal dots, so day 5 of month 3 starts
                // "05.03.".
                return ExterminationDate == null ? "-" : ExterminationDate.Value.ToString("dd.MM.yyyy");
			}
		}
        		
		[CRMDisplayName(LangCRM.Unit)]
		public virtual string Unit
		{
			get;
			set;
		}
		
		/// <summary>
		/// Status is plain text here, unlike the byte-backed enum in
		/// BELRORA_ProductExterminationEntity, and no translation happens in this class.
		/// </summary>
		[CRMDisplayName(LangCRM.Status)]
		public virtual string Status
		{
			get;
			set;
		}

        [CRMDisplayName(LangCRMCustomization.CustomerName)]
        public virtual string CustomerName
        {
            get;
            set;
        }

        public virtual int? ProductId
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRMCustomization.ProductName)]
		public virtual string ProductName
		{
			get;
			set;
		}
		
		[CRMDisplayName(LangCRM.Quantity)]
		public virtual int? ExterminationQuantity
		{
			get;
			set;
        }

        public virtual int? InsertUserId
        {
            get;
            set;
        }

        [CRMDisplayName(LangCRM.InsertDate)]
        public virtual DateTime? InsertDate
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
		#endregion Properties
	}
}
