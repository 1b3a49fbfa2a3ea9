/*
 * Describes one document attached to a product: an optional ProductId, an ExternalRef, the
 * DocumentPath, a description and a FileType, all text apart from the id.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Urun Dokumanlari
    /// Quataza - CRM_BELRORA_PRODUCTDOCUMENTS
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_ProductDocumentsEntity : NEntity
    {
        public BELRORA_ProductDocumentsEntity() { }

        /// <summary>
        /// EID uses only ProductId, so several documents for one product share the same EID.
        /// </summary>
        public override string EID
        {
            get
            {
                return ProductId.ToString();
            }

        }
        public virtual Nullable<int> ProductId { get; set; }
        public virtual string ExternalRef { get; set; }
        public virtual string DocumentPath { get; set; }
        public virtual string DocumentDesc { get; set; }
        public virtual string FileType { get; set; }
    }
}
