using System;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Virtual POS access data for one bank. Pay looks it up by bank id and passes FirmCode,
    /// UserName, Password and FirmCode2 to DoSale in that order.
    /// </summary>
    [Serializable]
    public class BELRORA_PosInfoEntity : Dorlevel.Framework.Entity.NEntity, Dorlevel.Framework.Entity.IHaveStamp
    {
        #region auto property implementations

        /// <summary>
        /// Kayıt identity alanıdır.
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Id değeri
        /// </summary>
        public virtual int BankId { get; set; }

        /// <summary>
        /// Banka entity'si.
        /// </summary>
        public virtual BELRORA_BankEntity Bank { get; set; }

        /// <summary>
        /// Firma kodu
        /// </summary>
        public virtual string FirmCode { get; set; }

        /// <summary>
        /// Firma kod 2
        /// </summary>
        public virtual string FirmCode2 { get; set; }

        /// <summary>
        /// Kullanıcı adı
        /// </summary>
        public virtual string UserName { get; set; }

        /// <summary>
        /// Şifre
        /// </summary>
        public virtual string Password { get; set; }
        public virtual bool IsDefault { get; set; }

        public virtual bool Active { get; set; }

        /// <summary>
        /// The identity is taken from Id, so records not yet saved share the value of a default Id.
        /// </summary>
        public override string EID
        {
            get { 
                return Id.ToString();
            }
        }

        /// <summary>
        /// Kaydı oluşturan kullanıcı.
        /// </summary>
        public virtual string InsertedBy { get; set; }

        /// <summary>
        /// Kaydın oluşturulma tarihi.
        /// </summary>
        public virtual DateTime? InsertDate { get; set; }

        /// <summary>
        /// Kaydı güncelleyen kullanıcı.
        /// </summary>
        public virtual string UpdatedBy { get; set; }

        /// <summary>
        /// Kaydın güncelleme tarihi.
        /// </summary>
        public virtual DateTime? UpdateDate { get; set; }

        /// <summary>
        /// True verilirse eğer kayıt atıldığında insert, update alanlarına otomatik ataması yapılmaz.
        /// </summary>
        public virtual bool NoAutoStamp { get; set; }
        #endregion
    }
}
