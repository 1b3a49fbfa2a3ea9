/*
 * Validates one returned product line: product id, production date and lot number are required
 * before entity-level validation runs.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_ProductReturnProductDto : ModelDto
	{
        public virtual BELRORA_ProductReturnProductEntity Product { get; set; }

    	public override bool Validate()
    	{
            // GetValueOrDefault(0) turns a null id into 0, so missing, zero and negative ids all
            // fail.
            if(Product.ProductId.GetValueOrDefault(0) <= 0)
            {
                AddError("Ürün Adı zounludur.");
            }
            if(Product.ProductionDate.NotAssigned())
            {
                AddError("Üretim Tarihi zounludur.");
            }
            if(Product.ParcelNo.NotAssigned())
            {
                AddError("Parti No zounludur.");
            }
            DtoValidator.Validate(this.Product, this);
			return base.IsValid;
    	}
	}
}
