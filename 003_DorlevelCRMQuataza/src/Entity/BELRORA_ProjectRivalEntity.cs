/*
 * Records a rival product for a project: the rival's name, its product name and price, tied to the
 * project by object and id. Code is the key and, as text, the entity id. Insert and last-change
 * stamps follow the same pattern as the other editable rows.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using System;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Common.Mvc.Controls;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ProjectRivalEntity : IdCodeNameEntity, IOnlyHaveLastStamp
    {
        public BELRORA_ProjectRivalEntity()
        { }

        public override string EID
        {
            get { return Code.ToString(); }
        }

        public override int Code { get; set; }
        [CRMDisplayName(LangCRMCustomization.Project_Rival_Name)]
        public override string Name { get; set; }
        /// <summary>
        /// Description reads and writes base.Name, the base class's Name, not the override above,
        /// so Name and Description go through different accessors.
        /// </summary>
        public override string Description { get { return base.Name; } set { base.Name = value; } }
        public virtual BELRORA_ProjectMasterEntity Project { get; set; }
        public virtual int ProjectId { get; set; }
        [CRMDisplayName(LangCRMCustomization.Project_Rival_ProductName)]
        public virtual string RivalProductName { get; set; }
        [CRMDisplayName(LangCRM.Project_RivalPrice)]
        public virtual Double? RivalPrice { get; set; }

        public virtual int RecordPosition { get; set; }
        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }

    }
}
