/*
 * Validates a product extermination record. Product, reason, type, location and a positive
 * quantity are required; then DtoValidator adds entity-level rules, and base.IsValid reports the
 * combined result.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
    public class BELRORA_ProductExterminationDto : ModelDto
    {
        public virtual BELRORA_ProductExterminationEntity ProductExtermination { get; set; }

        public override bool Validate()
        {
            BELRORA_ProductExterminationEntity pe = this.ProductExtermination;
            // A null Product skips this check and is left to the NotAssigned check below; a
            // product whose Code is 0 counts as unselected.
            if (pe.Product != null && pe.Product.Code == 0)
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Validation_ExterminationProduct_Required));
            }
            if (pe.ExterminationReason.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Validation_ExterminationReason_Required));
            }
            if (pe.ExterminationType.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Validation_ExterminationType_Required));
            }
            if (pe.ExterminationLocation.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Validation_ExterminationLocation_Required));
            }
            if (pe.Product.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Validation_Extermination_Product_Required));
            }
            // Quantity must be assigned and above zero, so 0 or a negative value fails.
            if (pe.ExterminationQuantity.NotAssigned() || pe.ExterminationQuantity <= 0)
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Validation_ExterminationQuantity_Required));
            }
            DtoValidator.Validate(this.ProductExtermination, this);
            return base.IsValid;
        }
    }
}
