/*
 * Validates a product return composite: at least one product line, a reseller, telephone, contact
 * person and address are required. All errors are collected and base.IsValid is returned, with no
 * DtoValidator pass.
 */
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProductReturnCompositeDto : ModelDto
	{
        public virtual BELRORA_ProductReturnCompositeEntity ProductReturnComposite { get; set; }

    	public override bool Validate()
    	{
            // ProductReturnComposite, its ProductReturn and its product list must be non-null, as
            // none is checked.
            BELRORA_ProductReturnEntity productReturn = ProductReturnComposite.ProductReturn;

            if (this.ProductReturnComposite.ProductReturnProductList.Count == 0)
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductReturn_AtLeastOneProduct));
            }
            // The reseller is checked by a zero id here and by a missing or non-positive customer
            // Code below, both with the same message.
            if (productReturn.ResellerCustomerId == 0)
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductReturn_Composite_Reseller_Not_Empty));
            }            
            if (productReturn.ResellerCustomer.NotAssigned() || productReturn.ResellerCustomer.Code <= 0)
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductReturn_Composite_Reseller_Not_Empty));
            }
            if (productReturn.Telephone.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductReturn_Composite_Telephone_Not_Empty));
            }
            if (productReturn.ContactPerson.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductReturn_Composite_Authorized_Person_Not_Empty));
            }
            if (productReturn.Address.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductReturn_Composite_Address_Not_Empty));
            }

            return base.IsValid;
    	}
	}
}
