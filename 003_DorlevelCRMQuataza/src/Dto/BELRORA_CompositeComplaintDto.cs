/*
 * Validates a complaint made of a complaint record and a complaint-product record, adding a fixed
 * Turkish message for each missing or invalid field and returning base.IsValid. Every check runs,
 * so all problems are reported at once, and no DtoValidator pass follows. CompositeComplaint and
 * its nested complaint, product and customer objects are dereferenced without null checks, so they
 * must be set before Validate is called.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_CompositeComplaintDto : ModelDto
	{
        public virtual BELRORA_CompositeComplaintEntity CompositeComplaint { get; set; }

    	public override bool Validate()
    	{
            // -1 marks an unselected product manager.
            if (this.CompositeComplaint.BELRORA_Complaint.ProductManagerId == -1)
            {
                AddError("Lütfen ürün yöneticisini seçiniz.");
            }
            // A product code of 0 counts as not selected, the same as an unassigned code; the
            // customer check below follows the same rule.
            if (this.CompositeComplaint.BELRORA_CompProd.Product.Code == 0 || this.CompositeComplaint.BELRORA_CompProd.Product.Code.NotAssigned())
            {
                AddError("Lütfen ürün seçiniz.");
            }
            if (this.CompositeComplaint.BELRORA_Complaint.Customer.Code == 0 || this.CompositeComplaint.BELRORA_Complaint.Customer.Code.NotAssigned())
            {
                AddError("Lütfen müşteri seçiniz.");
            }
            // Null or empty fails; an address of only spaces passes this check.
            if (this.CompositeComplaint.BELRORA_Complaint.Address == null || this.CompositeComplaint.BELRORA_Complaint.Address == "")
            {
                AddError("Lütfen adres giriniz.");
            }
            if (this.CompositeComplaint.BELRORA_CompProd.ApplicationDate.NotAssigned())
            {
                AddError("Lütfen uygulama tarihi giriniz.");
            }
            if (this.CompositeComplaint.BELRORA_CompProd.ApplicationArea.NotAssigned())
            {
                AddError("Lütfen uygulama alanı giriniz.");
            }

            // The remaining amount must be assigned and positive, so 0 fails.
            if (this.CompositeComplaint.BELRORA_CompProd.RemainedAmount.NotAssigned() || this.CompositeComplaint.BELRORA_CompProd.RemainedAmount <= 0 )
            {
                AddError("Lütfen kalan miktarı giriniz.");
            }

            if (this.CompositeComplaint.BELRORA_Complaint.SiteObservation.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.SiteObservation == "")
            {
                AddError("Lütfen şantiye gözlemi giriniz.");
            }
            // The error is added only when all three surface fields are empty; filling any one,
            // for example only OtherSurface, passes.
            if (this.CompositeComplaint.BELRORA_Complaint.ApplicationSurface.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.ApplicationSurface == "")
            {
                if (this.CompositeComplaint.BELRORA_Complaint.OldSurface.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.OldSurface == "")
                {
                    if (this.CompositeComplaint.BELRORA_Complaint.OtherSurface.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.OtherSurface == "")
                    {
                        AddError("En az 1 adet uygulama yüzeyi seçmelisiniz.");
                    }
                }
            }
            // Either of the two ground preparation fields is enough.
            if (this.CompositeComplaint.BELRORA_Complaint.GroundPreparation.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.GroundPreparation == "")
            {
                if (this.CompositeComplaint.BELRORA_Complaint.OtherGroundPreparation.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.OtherGroundPreparation == "")
                {
                    AddError("En az 1 adet zemin hazırlığı seçmelisiniz.");
                }
            }
            if (this.CompositeComplaint.BELRORA_Complaint.Application.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.Application == "")
            {
                AddError("En az 1 adet uygulama seçmelisiniz.");
            }
            if (this.CompositeComplaint.BELRORA_Complaint.ProductComplaint.NotAssigned() || this.CompositeComplaint.BELRORA_Complaint.ProductComplaint == "")
            {
                AddError("En az 1 adet ürün şikayeti seçmelisiniz.");
            }
            return base.IsValid;
    	}
	}
}
