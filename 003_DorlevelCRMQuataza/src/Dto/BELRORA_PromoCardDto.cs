/*
 * Checks that a promo card request is complete before it is accepted. Delivery name, address and
 * telephone are checked for every card type. A switch on the card type then adds the checks for
 * that type. DtoValidator runs last, and the result is read from the base IsValid. No check
 * returns early, so one call gathers every failing message.
 */
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Quataza.Entity;

using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;

namespace Dorlevel.CRM.Quataza.Dto
{
    public class BELRORA_PromoCardDto : ModelDto
    {
        public virtual BELRORA_PromoCardEntity PromoCard { get; set; }

        /// <summary>
        /// Reads through PromoCard without a null guard, so the DTO must already hold an entity
        /// when Validate is called.
        /// </summary>
        public override bool Validate()
        {
            BELRORA_PromoCardEntity p = this.PromoCard;

            if (this.PromoCard.DeliveryName.NotAssigned())  { base.AddError("Teslim Adı zorunludur."); }
            if (this.PromoCard.Address.NotAssigned())       { base.AddError("Teslim Adresi zorunludur."); }
            if (this.PromoCard.Telephone.NotAssigned())     { base.AddError("Telefon zorunludur."); }

            // PromoCardTypeId is cast straight to the enum. An id with no case below gets only the
            // three common checks and DtoValidator.
            var thisType = (PromoCardTypeEnum)p.PromoCardTypeId;            
            switch (thisType)
            {
                case PromoCardTypeEnum.Promotion:
                    // The spec check is on the else branch, so it runs only when a quantity is
                    // present. If PromoCardSpecId prints as "-1", PromoCardSpecOther must be
                    // filled. With an empty quantity, only the quantity message is added.
                    if (this.PromoCard.PromoQuantity.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard21_NAR)); }
                    else if ("-1" == p.PromoCardSpecId.ToString() && this.PromoCard.PromoCardSpecOther.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard23)); }

                    if (this.PromoCard.Explanation.NotAssigned())   { base.AddError("Açıklama zorunludur."); }
                    break;;
                // Uses the same checks as Promotion, in the same order.
                case PromoCardTypeEnum.NumberedCard:
                    if (this.PromoCard.PromoQuantity.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard21_NAR)); }
                    else if ("-1" == p.PromoCardSpecId.ToString() && this.PromoCard.PromoCardSpecOther.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard23)); }

                    if (this.PromoCard.Explanation.NotAssigned())   { base.AddError("Açıklama zorunludur."); }
                    break;
                case PromoCardTypeEnum.Canvas:
                    // Here -1 counts as no spec chosen and is an error by itself, whereas
                    // Promotion accepts -1 when the other-text field is filled. Example: a Canvas
                    // card with spec -1 and Height 0 gets both this message and the size message.
                    if (p.PromoCardSpecId == -1) { base.AddError("Branda Türü zorunludur."); }

                    if (this.PromoCard.PromoQuantity.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard21_NAR)); }
                    if (this.PromoCard.Information.NotAssigned())   { base.AddError("Branda Bilgileri zorunludur."); }

                    // Each dimension must be assigned and greater than zero. One message covers
                    // all four conditions, so a bad height and a bad width give a single error.
                    if (this.PromoCard.Height.NotAssigned() || this.PromoCard.Height <= 0 || this.PromoCard.Width.NotAssigned() || this.PromoCard.Width <= 0 )
                    { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCardSize)); }

                    if (this.PromoCard.Explanation.NotAssigned())   { base.AddError("Açıklama zorunludur."); }
                    break;
                case PromoCardTypeEnum.Colouring:
                    if (this.PromoCard.PromoQuantity.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard21_NAR)); }

                    if (this.PromoCard.Measurement.NotAssigned())   { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard_Measurement)); }

                    if (this.PromoCard.Explanation.NotAssigned())   { base.AddError("Açıklama zorunludur."); }
                    break;
                // Plate has no Explanation check, unlike the other four cases.
                case PromoCardTypeEnum.Plate:
                    if (this.PromoCard.PromoQuantity.NotAssigned()) { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCard21_NAR)); }

                    if (this.PromoCard.Height.NotAssigned() || this.PromoCard.Height <= 0 || this.PromoCard.Width.NotAssigned() || this.PromoCard.Width <= 0 )
                    { base.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.PromoCardSize)); }

                    if (this.PromoCard.Information.NotAssigned())   { base.AddError("Tabela Bilgileri zorunludur."); }
                    break;
            }

            // Runs after the type checks, so its errors are added to the ones already collected.
            // IsValid then reflects both sets.
            DtoValidator.Validate(PromoCard, this);
            return base.IsValid;
        }
    }
}
