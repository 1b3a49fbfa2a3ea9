using System;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The stamps of IOnlyHaveLastStamp and the account the record belongs to.
    /// </summary>
    public interface IHaveCRMStamp
    {
        int? LastUserId { get; set; }
        DateTime? LastDate { get; set; }
        int? InsertUserId { get; set; }
        DateTime? InsertDate { get; set; }
        bool NoAutoStamp { get; set; }
        int? AccountId { get; set; }
    }
}
