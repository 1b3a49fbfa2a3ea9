/*
 * Validates a project composite. Name and reseller are always required, and delivery address
 * fields are required when a new delivery address is flagged. A saved project outside Open and
 * Lost status gets a further reseller rule and product rule. Errors accumulate and base.IsValid is
 * returned.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using System.Linq;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProjectCompositeDto : ModelDto
	{
        public virtual BELRORA_ProjectCompositeEntity CompositeProject { get; set; }

    	public override bool Validate()
    	{
            if (this.CompositeProject.Project.Name.NotAssigned())
            {
                AddError("Sözleşme ismi zorunludur.");
            }
            if (this.CompositeProject.Project.ResellerId.NotAssigned())
            {
                AddError("Bayi alanı zorunludur.");
            }
            // A null flag counts as false, so address fields are checked only when it is
            // explicitly true.
            if (this.CompositeProject.Project.isNewDeliveryAddress.GetValueOrDefault())
            {
                if (this.CompositeProject.Project.NewDeliveryAddress.Name.NotAssigned())
                {
                    AddError("İsim zorunludur.");
                }
                // Both the City object and CityId must be set; the district check below works the
                // same way.
                if (this.CompositeProject.Project.NewDeliveryAddress.City.NotAssigned() ||
                    this.CompositeProject.Project.NewDeliveryAddress.CityId.NotAssigned())
                {
                    AddError("İl zorunludur.");
                }
                if (this.CompositeProject.Project.NewDeliveryAddress.Address.NotAssigned())
                {
                    AddError("Adres zorunludur.");
                }
                // The address code is required only in the Won_DeliveryAddressWaiting status.
                bool addrCodeRequired = (this.CompositeProject.Project.Status == BELRORA_ProjectStatusEnum.Won_DeliveryAddressWaiting);
                if (addrCodeRequired && this.CompositeProject.Project.NewDeliveryAddress.AddressCode.NotAssigned())
                {
                    AddError("Adres kodu zorunludur.");
                }
                if (this.CompositeProject.Project.NewDeliveryAddress.District.NotAssigned() ||
                    this.CompositeProject.Project.NewDeliveryAddress.DistrictId.NotAssigned())
                {
                    AddError("İlçe zorunludur.");
                }
                if (this.CompositeProject.Project.NewDeliveryAddress.Email.NotAssigned())
                {
                    AddError("E-Posta zorunludur.");
                }
                if (this.CompositeProject.Project.NewDeliveryAddress.AuthorizedPerson.NotAssigned())
                {
                    AddError("Yetkili kişi zorunludur.");
                }
                if (this.CompositeProject.Project.NewDeliveryAddress.Phone.NotAssigned())
                {
                    AddError("Telefon zorunludur.");
                }
            }
            // Applies only to a saved project (Code above 0) that is not Open or Lost and has no
            // reseller; the product count check is nested here and runs only then. For Code 42,
            // status Won_DeliveryAddressWaiting, no reseller and no products, three errors result:
            // the reseller message above, this localized one and the product one.
            if (this.CompositeProject.Project.Code.Assigned() && this.CompositeProject.Project.Code > 0 &&
                this.CompositeProject.Project.Status != BELRORA_ProjectStatusEnum.Open &&
                this.CompositeProject.Project.Status != BELRORA_ProjectStatusEnum.Lost && this.CompositeProject.Project.ResellerId.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Reseller_Not_Null));
                if (this.CompositeProject.ProjectProductList.Count() == 0)
                {
                    AddError("En az 1 adet ürün girilmelidir.");
                }
            }
			return base.IsValid;
    	}
	}
}
