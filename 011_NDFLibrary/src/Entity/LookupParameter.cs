/*
 * Pairs a name with an untyped value and holds data only.
 */
using Dorlevel.Framework.Utils;

namespace NDF.Library.Entity
{
    public class LookupParameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
