namespace Dorlevel.CRM.Entity
{
    public enum WinLoseReasonEnum : byte
    {
        /// <summary>
        /// No member is 0, so an unset byte matches neither.
        /// </summary>
        Won = 1,
        Lost = 2
    }
}
