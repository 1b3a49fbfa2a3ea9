namespace Dorlevel.Framework.Core.DataAccess.Criteria
{
    public enum NOrderDir
    {
        Asc,
        ASC = Asc,
        Desc,
        DESC = Desc,
        Descending = Desc
    }

    /// <summary>
    /// An ordering by one property; ToString gives its HQL, e.g. "InsertDate desc".
    /// </summary>
    public class NOrder
    {
        public NOrder(string property, NOrderDir direction)
        {
            Property = property;
            Direction = direction;
        }

        public string Property { get; private set; }

        public NOrderDir Direction { get; private set; }

        public override string ToString()
        {
            return Property + (Direction == NOrderDir.Desc ? " desc" : " asc");
        }
    }
}
