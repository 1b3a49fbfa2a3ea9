/*
 * Lets NHibernate persist an NDFMenu in a single string column of unbounded length. Reads turn
 * blank text into null and writes turn null into a database NULL. DeepCopy, Assemble, Disassemble
 * and Replace all return their argument and Equals compares references, so the session snapshot is
 * the same object as the live menu.
 */
using System;
using System.Data;
using System.Data.Common;
using Dorlevel.Framework.Utils;
using Serializer = Dorlevel.Framework.Utils.NToolkit.Serializer;
using NHibernate;
using NHibernate.Engine;
using NHibernate.UserTypes;
using NHibernate.Type;
using NHibernate.SqlTypes;
using NDF.Build.Menu;

namespace NDF.Library.Entity
{
    /// <summary>
    /// NDFMenu için NHibernate için geliştirilmiş değer tipi.
    /// 
    /// Bu sınıf aracılığıyla, NDFMenu nesnesi Xml formatına dönüştürülür, DB ye öyle kaydedilir.
    /// Tekrar okunurken de Xml formatından NDFMenu haline döndürülür.
    /// </summary>
    public class NDFMenuValueType : IUserType
    {
        #region IUserType Members

        public object Assemble(object cached, object owner)
        {
            return cached;
        }

        public object DeepCopy(object value)
        {
            return value;
        }

        public object Disassemble(object value)
        {
            return value;
        }

        public new bool Equals(object x, object y)
        {
            // Edits made inside a loaded menu are therefore not seen as dirty; assign a new
            // NDFMenu instance to have the change saved.
            return x == y;
        }

        public int GetHashCode(object x)
        {
            // Every value hashes to 0, leaving Equals to tell values apart.
            return 0;
        }

        public bool IsMutable
        {
            get { return false; }
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            var val = (string)NHibernateUtil.String.NullSafeGet(rs, names[0], session);

            // NULL, empty and whitespace-only columns all read as null, so after a reload a stored
            // null cannot be told apart from blank text.
            if (!string.IsNullOrWhiteSpace(val))
            {
                return Serializer.XmlDeserialize<NDFMenu>(val);
            }
            return null;
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            if (value == null)
            {
                NHibernateUtil.String.NullSafeSet(cmd, null, index, session);
                return;
            }

            // Throws InvalidCastException when the property holds anything other than an NDFMenu.
            NDFMenu lastResult = (NDFMenu)value;
            NHibernateUtil.String.NullSafeSet(cmd, Serializer.XmlSerialize(lastResult), index, session);
        }

        public object Replace(object original, object target, object owner)
        {
            return original;
        }

        public SqlType[] SqlTypes
        {
            get {
                // Should be SqlXml
                return new[] { new SqlType(DbType.String, int.MaxValue) };
            }
        }

        public Type ReturnedType
        {
            get { return typeof(NDFMenu); }
        }
        #endregion
    }

}
