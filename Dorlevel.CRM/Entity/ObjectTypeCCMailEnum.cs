namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// The mails that a party's CCMailEntity adds copies to.
    /// </summary>
    public enum ObjectTypeCCMailEnum : byte
    {
        ComplaintParty = 1,
        ComplaintFollowUp = 2
    }
}
