/*
 * Holds an activity as plain properties, with three views over stored ones: SEventId over Code,
 * SEventDefId over SEventDef and SEventStatusId over SEventStatusByte.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// An activity (visit, call, ...) of a party with a customer. Code is the event id; SEventDefId
    /// is the id of SEventDef as the forms post it, "" for none.
    /// </summary>
    public class SimpleEventEntity : NEntity
    {
        public virtual int Code { get; set; }

        public virtual int SEventId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual EventDefEntity SEventDef { get; set; }

        public virtual string SEventDefId
        {
            get { return SEventDef.Assigned() ? SEventDef.Code.ToString() : ""; }
            // Builds a new EventDefEntity that holds only Code, so "12" gives SEventDef.Code 12
            // with its other fields unset. A non-numeric string makes int.Parse throw
            // FormatException, and a value that Assigned() rejects sets SEventDef to null.
            set { SEventDef = value.Assigned() ? new EventDefEntity { Code = int.Parse(value) } : null; }
        }

        public virtual int? SCustomerId { get; set; }
        public virtual CustomerSimpleEntity SCustomer { get; set; }
        public virtual int? SPartyId { get; set; }
        public virtual DateTime? SStartDateTime { get; set; }
        public virtual DateTime? SEndDateTime { get; set; }
        public virtual byte SEventStatusByte { get; set; }

        /// <summary>
        /// The cast is unchecked both ways, so a byte with no EventStatusEnum member reads back as
        /// its number.
        /// </summary>
        public virtual EventStatusEnum SEventStatusId
        {
            get { return (EventStatusEnum)SEventStatusByte; }
            set { SEventStatusByte = (byte)value; }
        }

        public virtual string SExplanation { get; set; }
        public virtual string Description { get; set; }
        public virtual int? NotificationBeforeMinutes { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
