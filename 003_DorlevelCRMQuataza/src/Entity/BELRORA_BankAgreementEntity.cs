using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// One instalment term for a bank. Commission and Interest are float rates, while
    /// InterestMultiplier and InterestDivider are integers.
    /// </summary>
    [Serializable]
    public class BELRORA_BankAgreementEntity : NEntity
    {
        public virtual int Id { get; set; }

        public virtual int Installment { get; set; } //vade ay sayýsý

        public virtual int BankAddInstallment { get; set; } //*Bankanýn vadeye ekleyeceði ay sayýsý

        public virtual float Commission { get; set; }  //*Bankanýn aldýðý Komisyon Oraný

        public virtual int CustomerDue { get; set; } //*Müþterinin Bankaya Vadeyi kaç gün içerisinde ödeyeceði

        public virtual float Interest { get; set; } //*Bankanýn aldýðý Faiz Oraný


        /// <summary>
        /// BankId and Bank are set separately. Nothing here keeps them in step.
        /// </summary>
        public virtual int BankId { get; set; }

        public virtual BELRORA_BankEntity Bank { get; set; }
        
        public virtual int InterestMultiplier { get; set; }

        public virtual int InterestDivider { get; set; }

        public override string EID
        {
            get { return Id.ToString(); }
        }
    }
}
