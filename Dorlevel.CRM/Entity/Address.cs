namespace Dorlevel.CRM.Entity
{
    /// <summary>
    /// An address held in the columns of its owner; null when all of them are empty.
    /// </summary>
    public class Address
    {
        public virtual string Line1 { get; set; }
    }
}
