/*
 * Validates an event composite, adding localized errors for the customer rule and for a missing
 * reference activity, start date or explanation, then returns IsValid.
 */
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_EventCompositeDto : ModelDto
	{
		#region Properties

		public virtual BELRORA_EventCompositeEntity EventComposite { get; set; }

		#endregion Properties

		#region Methods

		public override bool Validate()
		{
			// False only when a customer or sub-reseller is assigned and OtherReSeller is also
			// assigned: SCustomerId plus OtherReSeller fails, while neither set passes. It only
			// reads the entity, before Clear runs.
			bool customerExist = !((this.EventComposite.Event.SCustomerId.Assigned() || this.EventComposite.EventExt.SubResellerId.Assigned()) && this.EventComposite.EventExt.OtherReSeller.Assigned());

			// Clear runs before any error is added in this call.
			this.Clear();

			if (!customerExist)
			{
				this.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Event_Customer_Required));
			}

            if (EventComposite.Event.SEventDefId.NotAssigned())
            {
                this.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Event_Reference_Activity_Required));
            }

            if (EventComposite.Event.SStartDateTime.NotAssigned())
            {
                this.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Event_Start_Date_Required));
            }

            if (EventComposite.Event.SExplanation.NotAssigned())
            {
                this.AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Event_Explanation_Required));
            }

			return this.IsValid;
		}

		#endregion Methods
	}
}
