/*
 * Maps an enum property to a single Int32 column. When reading, a member's NDBValue is matched
 * first and the raw number is used if none matches. When writing, the member's NDBValue is stored
 * if it has one, else its number. Because enum values are immutable, the copy, merge and cache
 * hooks all return their input unchanged.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Reflection;
using Dorlevel.Framework.Entity.Attributes;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace Dorlevel.Framework.Entity
{
    /// <summary>
    /// NHibernate type of an enum property: the column holds the member's NDBValue (the member's
    /// number where it has none), a null column reads as the enum's default.
    /// </summary>
    public class NEnumStringType<TEnum> : IUserType where TEnum : struct
    {
        private static readonly SqlType[] sqlTypes = { SqlTypeFactory.Int32 };

        public SqlType[] SqlTypes
        {
            get { return sqlTypes; }
        }

        public Type ReturnedType
        {
            get { return typeof(TEnum); }
        }

        public bool IsMutable
        {
            get { return false; }
        }

        public new bool Equals(object x, object y)
        {
            return object.Equals(x, y);
        }

        public int GetHashCode(object x)
        {
            return x == null ? 0 : x.GetHashCode();
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            // Only the first column name is read, matching the single SqlType declared above.
            var ordinal = rs.GetOrdinal(names[0]);
            // A database null reads as default(TEnum), which is numeric zero whether or not the
            // enum names a member with that value.
            if (rs.IsDBNull(ordinal))
                return default(TEnum);
            var stored = Convert.ToInt32(rs.GetValue(ordinal));
            // Enum members are the public static fields of the enum type. If two members carry the
            // same NDBValue, the first that GetFields returns wins.
            foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<NDBValueAttribute>();
                if (attribute != null && Convert.ToInt32(attribute.Value) == stored)
                    return field.GetValue(null);
            }
            // Reached when no NDBValue matches. For example, with B = 2 marked [NDBValue(5)], a
            // stored 5 reads as B, and a stored 2 also gives B here, provided no member is marked
            // NDBValue(2). A number that no member has still becomes an enum value.
            return System.Enum.ToObject(typeof(TEnum), stored);
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            var parameter = cmd.Parameters[index];
            if (value == null)
            {
                parameter.Value = DBNull.Value;
                return;
            }
            // GetName returns null for a value that is not a single named member; the empty name
            // then finds no field, so the plain number is stored.
            var field = typeof(TEnum).GetField(System.Enum.GetName(typeof(TEnum), value) ?? string.Empty);
            var attribute = field == null ? null : field.GetCustomAttribute<NDBValueAttribute>();
            parameter.Value = attribute != null ? Convert.ToInt32(attribute.Value) : Convert.ToInt32(value);
        }

        public object DeepCopy(object value)
        {
            return value;
        }

        public object Replace(object original, object target, object owner)
        {
            return original;
        }

        public object Assemble(object cached, object owner)
        {
            return cached;
        }

        public object Disassemble(object value)
        {
            return value;
        }
    }
}
