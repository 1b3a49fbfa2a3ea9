using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The stamps of IOnlyHaveLastStamp and the account the record belongs to, which
    /// CRMSaveEventListener fills on insert unless NoAutoStamp is true.
    /// </summary>
    public interface IHaveCRMStamp : IOnlyHaveLastStamp
    {
        int? AccountId { get; set; }
    }
}
