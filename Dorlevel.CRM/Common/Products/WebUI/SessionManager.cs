using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Dorlevel.Common.Products.WebUI
{
    /// <summary>
    /// The detail rows that an edit page keeps in the session while its record is being edited
    /// (the products of a project, ...), each list stored under the page's guid and a key. A row
    /// is known in its list by its RecordPosition (1, 2, ...).
    /// </summary>
    public class SessionManager
    {
        public enum ActionTypeEnum
        {
            /// <summary>
            /// The row was only put in the session list; the record it belongs to is not saved yet.
            /// </summary>
            NONE,
            INSERT,
            UPDATE
        }

        private readonly string guid;

        public SessionManager(string guid)
        {
            this.guid = guid;
        }

        /// <summary>
        /// Starts the list under the key empty.
        /// </summary>
        public void CreateAndClearSession<T>(string key)
        {
            HttpContext.Current.Session[SessionKey(key)] = new List<T>();
        }

        /// <summary>
        /// The list under the key; an empty one when it was not started.
        /// </summary>
        public IList<T> GetSessionAsList<T>(string key)
        {
            var list = HttpContext.Current.Session[SessionKey(key)] as IList<T>;
            if (list == null)
            {
                list = new List<T>();
                HttpContext.Current.Session[SessionKey(key)] = list;
            }
            return list;
        }

        public void SessionInsertAction<T>(string key, T item)
        {
            GetSessionAsList<T>(key).Add(item);
        }

        /// <summary>
        /// Puts the row in the list: a row without a RecordPosition is added with the next one,
        /// a row with one replaces the row at that position. The answer tells the caller what to do
        /// in the database: INSERT or UPDATE when the parent record exists (parentId above 0),
        /// NONE when the rows are saved with a parent that is still new.
        /// </summary>
        public ActionTypeEnum DetailInsertUpdateAction<T>(string key, T entity, int? parentId)
        {
            IList<T> list = GetSessionAsList<T>(key);
            int position = RecordPosition(entity);
            bool isNew = position <= 0 || !list.Any(item => RecordPosition(item) == position);

            if (isNew)
            {
                SetRecordPosition(entity, list.Count == 0 ? 1 : list.Max(item => RecordPosition(item)) + 1);
                list.Add(entity);
            }
            else
            {
                int index = list.IndexOf(list.First(item => RecordPosition(item) == position));
                list[index] = entity;
            }

            if (parentId.GetValueOrDefault() <= 0)
                return ActionTypeEnum.NONE;
            return isNew ? ActionTypeEnum.INSERT : ActionTypeEnum.UPDATE;
        }

        public void SessionDeleteActionByRecordPosition<T>(string key, int recordPosition)
        {
            IList<T> list = GetSessionAsList<T>(key);
            T item = list.FirstOrDefault(row => RecordPosition(row) == recordPosition);
            if (item != null)
                list.Remove(item);
        }

        private string SessionKey(string key)
        {
            return guid + "_" + key;
        }

        private static int RecordPosition(object row)
        {
            return (int)row.GetType().GetProperty("RecordPosition").GetValue(row, null);
        }

        private static void SetRecordPosition(object row, int position)
        {
            row.GetType().GetProperty("RecordPosition").SetValue(row, position, null);
        }
    }
}
