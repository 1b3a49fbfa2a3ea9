/*
 * Builds an HQL where-clause from a list of conditions on entity properties. Each condition
 * becomes one comparison with its own named parameter, and the comparisons are joined with "and".
 * For example, `new NCriteria("Name", NCrType.Equal, "x", true) & new NCriteria("Age",
 * NCrType.GreaterThanOrEqual, 3)` gives "lower(Name) = lower(:ncr0) and Age >= :ncr1" with ncr0 =
 * "x" and ncr1 = 3.
 */
using System.Collections.Generic;
using System.Text;

namespace Dorlevel.Framework.Core.DataAccess.Criteria
{
    /// <summary>
    /// A condition on entity properties that gives an HQL where-clause text with named
    /// parameters; conditions are joined with &amp;.
    /// </summary>
    public class NCriteria
    {
        /// <summary>
        /// Conditions in the order they were added; this order fixes both the clause text and the
        /// parameter numbering.
        /// </summary>
        private readonly List<Condition> conditions = new List<Condition>();

        public NCriteria()
        {
        }

        public NCriteria(string property, object value)
            : this(property, NCrType.Equal, value, false)
        {
        }

        public NCriteria(string property, NCrType type, object value)
            : this(property, type, value, false)
        {
        }

        /// <summary>
        /// With ignoreCase, text is compared without regard to case.
        /// </summary>
        public NCriteria(string property, NCrType type, object value, bool ignoreCase)
        {
            conditions.Add(new Condition { Property = property, Type = type, Value = value, IgnoreCase = ignoreCase });
        }

        /// <summary>
        /// Copies the conditions of both operands into a new object, so neither operand changes; a
        /// null operand throws NullReferenceException.
        /// </summary>
        public static NCriteria operator &(NCriteria left, NCriteria right)
        {
            var both = new NCriteria();
            both.conditions.AddRange(left.conditions);
            both.conditions.AddRange(right.conditions);
            return both;
        }

        /// <summary>
        /// With no conditions (the parameterless constructor) the result has empty Criteria text
        /// and no parameters.
        /// </summary>
        public NCriteriaHqlString GetHqlString()
        {
            var result = new NCriteriaHqlString();
            var text = new StringBuilder();
            foreach (var condition in conditions)
            {
                if (text.Length > 0)
                    text.Append(" and ");
                // Parameter names are numbered by how many parameters are already in the result,
                // so they run ncr0, ncr1 and so on, and every name is distinct.
                var name = "ncr" + result.Parameters.Count;
                var property = condition.IgnoreCase ? "lower(" + condition.Property + ")" : condition.Property;
                var parameter = condition.IgnoreCase ? "lower(:" + name + ")" : ":" + name;
                switch (condition.Type)
                {
                    case NCrType.IN:
                        // IN binds the parameter as a list and never wraps either side in lower(),
                        // even when IgnoreCase is set.
                        text.Append(property).Append(" in (:").Append(name).Append(")");
                        break;
                    case NCrType.LessThanOrEqual:
                        text.Append(property).Append(" <= ").Append(parameter);
                        break;
                    case NCrType.GreaterThanOrEqual:
                        text.Append(property).Append(" >= ").Append(parameter);
                        break;
                    // Equal and its aliases (EqualTo, Eq, Int) all share the Equal value and end
                    // up here.
                    default:
                        text.Append(property).Append(" = ").Append(parameter);
                        break;
                }
                result.Parameters.Add(name, condition.Value);
            }
            result.Criteria = text.ToString();
            return result;
        }

        private class Condition
        {
            public string Property;
            public NCrType Type;
            public object Value;
            public bool IgnoreCase;
        }
    }
}
