namespace Dorlevel.CRM.Resource
{
    /// <summary>
    /// Resource keys of the base CRM: the members that the code names. No texts exist for them, so a key
    /// translates to its own name.
    /// </summary>
    public enum LangCRMQuataza
    {
        ProjectProductGroup_ProductGroup
    }
}
