/*
 * One row per message of a card sale: Pay writes a SEND row before calling the bank and a GET row
 * after, both sharing OperationId.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.NDS;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.Framework.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    [Serializable]
    public class BELRORA_PosLogEntity : NEntity
    {
        #region auto property implementations

        /// <summary>
        /// Kayıt identity alanıdır.
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// OperationId is the request id generated for the sale, linking its SEND and GET rows.
        /// </summary>
        public virtual string OperationId { get; set; }
        public virtual int BankId { get; set; }
        public virtual string CustomerCode { get; set; }
        public virtual string BankOrderId { get; set; }
        public virtual string DorlevelOrderId { get; set; }
        /// <summary>
        /// Holds a masked card number, the first four and last four characters around " *** ", as
        /// written by Pay.
        /// </summary>
        public virtual string CreditCard { get; set; }
        public virtual string CardOwner { get; set; }
        [NDS(NDSType.Price)]
        public virtual double Price { get; set; }
        /// <summary>
        /// Price is the amount entered; CalculatedPrice is that amount after the agreement's
        /// interest multiplier and divider, the sum sent to the bank.
        /// </summary>
        [NDS(NDSType.Price)]
        public virtual double CalculatedPrice { get; set; }
        public virtual int Installment { get; set; }
        public virtual double BankRate { get; set; }
        public virtual string BankResponse { get; set; }
        public virtual string MailTemplate { get; set; }
        public virtual bool IsPaid { get; set; }
        public virtual string Packet { get; set; }
        public virtual string IpAddress { get; set; }
        public virtual DateTime OperationDate { get; set; }
        public virtual string ReferenceNo { get; set; }

        public override string EID
        {
            get
            {
                return Id.ToString();
            }
        }
        #endregion
    }
}
