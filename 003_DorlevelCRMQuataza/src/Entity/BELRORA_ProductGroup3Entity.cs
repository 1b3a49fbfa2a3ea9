/*
 * Defines a third-level material group that also serves as a selection-list item. SelectionValue
 * is built from StockBeginCode and the Flag character, and SelectionText returns Description.
 * Code, GroupCodeId and ProductType follow the lower levels, and an ImagePath is kept for display.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// MalzemeGrup3
    /// Quataza - CRM_BELRORA_PRODUCTGROUP3
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_ProductGroup3Entity : NEntity
    {
        public BELRORA_ProductGroup3Entity() { }

        public override string EID
        {
            get
            {
                return Code.ToString();
            }

        }

        public virtual Nullable<int> Code { get; set; }

        [CRMDisplayName(LangCRM.Grid_Code_Name)]
        public virtual string Description { get; set; }

        public virtual Nullable<int> GroupCodeId { get; set; }
        public virtual char ProductType { get; set; }

        [CRMDisplayName(LangCRMCustomization.Entity_ProductGroup_Code)]
        public virtual string StockBeginCode { get; set; }
        public virtual char Flag { get; set; }

        [CRMDisplayName(LangCRMCustomization.Entity_ProductGroup_ImagePath)]
        public virtual string ImagePath { get; set; }

        public virtual string SelectionValue
        {
            get
            {
                // An asterisk is appended only when Flag is '*' and Flag.Assigned() holds:
                // StockBeginCode "12" with Flag '*' gives "12*", while any other Flag gives "12".
                return StockBeginCode + (Flag.Assigned() && Flag == '*' ? "*" : "");
            }
            set
            {
                // The setter stores the value into StockBeginCode unchanged and leaves Flag as it
                // was.
                StockBeginCode = value;
            }
        }

        /// <summary>
        /// The text shown beside SelectionValue in a selection list.
        /// </summary>
        public virtual string SelectionText
        {
            get { return Description; }
        }
    }
}
