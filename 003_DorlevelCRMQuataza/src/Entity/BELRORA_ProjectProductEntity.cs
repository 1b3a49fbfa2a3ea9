/*
 * Holds one product line of a project: price, unit, quantity, due days and standard, project and
 * premium discounts. It is linked to its project and product both as objects and as ids. Code is
 * the key and, as text, the entity id. ProductName is derived from the linked product rather than
 * stored.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.Common.Mvc.Controls;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectProductEntity : NEntity, IOnlyHaveLastStamp
    {
        public BELRORA_ProjectProductEntity()
        { }

        public virtual int Code { get; set; }

        public virtual BELRORA_ProjectEntity Project { get; set; }
        public virtual int ProjectId { get; set; }
        public virtual ProductSimpleEntity Product { get; set; }
        /// <summary>
        /// ProductId and Product are separate properties; setting one does not update the other in
        /// this class.
        /// </summary>
        public virtual int ProductId { get; set; }

        [CRMDisplayName(LangCRM.Order_ProductCode)]
        public virtual string ProductName
        {
            get 
            {
                // Returns an empty string when Product is null, so a grid can show the column
                // without a null check.
                return Product != null ? Product.Name : string.Empty;
            }
        }

        [CRMDisplayName(LangCRMCustomization.Project_DueDays)]
        public virtual int? DueDays { get; set; }

        [CRMDisplayName(LangCRM.Product_Price)]
        public virtual double UnitPrice { get; set; }

        [CRMDisplayName(LangCRM.Order_Unit)]
        public virtual string Unit { get; set; }

        [CRMDisplayName(LangCRM.ProjectQuantity)]
        public virtual double Quantity { get; set; }

        [CRMDisplayName(LangCRMCustomization.Project_UnitSalesPrice)]
        public virtual double? UnitSalesPrice { get; set; }

        [CRMDisplayName(LangCRMCustomization.Project_ExpectedSalesAmount)]
        public virtual double ExpectedSalesAmount { get; set; }

        [CRMDisplayName(LangCRMCustomization.Project_StandardDiscount)]
        public virtual double StandardDiscount { get; set; }

        [CRMDisplayName(LangCRM.Project_NewStandardDiscountDescription)]
        public virtual double ProjectDiscount { get; set; }
        /// <summary>
        /// OriginalProjectDiscount and OriginalDueDays sit beside ProjectDiscount and DueDays; this
        /// class never copies between them, so callers must fill each pair themselves.
        /// </summary>
        public virtual double OriginalProjectDiscount { get; set; }
        public virtual int OriginalDueDays { get; set; }

        [CRMDisplayName(LangCRMCustomization.Project_PremiumDiscount)]
        public virtual double PremiumDiscount { get; set; }

        /// <summary>
        /// RecordPosition is a plain int with no attribute; nothing in this class sets it.
        /// </summary>
        public virtual int RecordPosition { get; set; }        
        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }

        public override string EID
        {
            // Code 42 gives id "42"; a new line whose Code is still 0 reads as "0".
            get { return Code.ToString(); }
        }
    }
}
