using System;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Ortak Pos ile çalışan Anlaşmalı bankalar.
    /// </summary>
    [Serializable]
    public class BELRORA_BanksWithContractEntity : IdCodeNameEntity
    {
        public override int Code { get; set; }

        public override string Name { get; set; }

        /// <summary>
        /// Description has no storage: reading returns Name and writing replaces Name, so the two
        /// always match.
        /// </summary>
        public override string Description
        {
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// Dorlevel Entegrasyonu yapan Tanımlarda Bankacılık numarası
        /// </summary>
        public virtual int DorlevelBankId { get; set; }
    }
}
