using System;

namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// The insert and last-change stamps kept as the acting user's id and the time; NPersister
    /// fills them on Save and Update unless NoAutoStamp is true.
    /// </summary>
    public interface IOnlyHaveLastStamp
    {
        int? LastUserId { get; set; }
        DateTime? LastDate { get; set; }
        int? InsertUserId { get; set; }
        DateTime? InsertDate { get; set; }
        bool NoAutoStamp { get; set; }
    }
}
