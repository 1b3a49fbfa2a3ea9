using System;

namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// NPersister fills these on Save (Insert*) and Update (Update*) unless NoAutoStamp is true.
    /// </summary>
    public interface IHaveStamp
    {
        string InsertedBy { get; set; }
        DateTime? InsertDate { get; set; }
        string UpdatedBy { get; set; }
        DateTime? UpdateDate { get; set; }
        bool NoAutoStamp { get; set; }
    }
}
