using System.Collections;
using System.Reflection;
using System.Text;
using System.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess.Result;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using NHibernate;

namespace Dorlevel.Framework.Web.Mvc
{
    /// <summary>
    /// The JSON reply of the Ajax pages: {"Model": ..., "Notifications": [...], "Redirect": url}.
    /// Model is what the action answers (a record, or a page of rows as {"Items", "Page",
    /// "PageSize", "Total"}); Notifications are the messages for the user; Redirect, when set,
    /// is the address the page goes to next. Enum values are written by name (a notification's
    /// "Type": "Error", "Warning", ...); lazy references that were never loaded are left out.
    /// </summary>
    public class NJsonResult : ActionResult
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ContractResolver = new LoadedMembersContractResolver(),
            Converters = { new StringEnumConverter() }
        };

        public NJsonResult(object model, IEnumerable notifications)
        {
            Model = model;
            Notifications = notifications;
        }

        public object Model { get; set; }

        public IEnumerable Notifications { get; set; }

        public string Redirect { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "application/json";
            response.ContentEncoding = Encoding.UTF8;
            response.Write(JsonConvert.SerializeObject(new
            {
                Model,
                Notifications = Notifications ?? new object[0],
                Redirect
            }, settings));
        }

        /// <summary>
        /// Leaves out NHibernate's lazy references and collections that are not loaded, so that
        /// writing an entity does not go back to the database.
        /// </summary>
        private class LoadedMembersContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (property.PropertyName == "HibernateLazyInitializer")
                {
                    property.Ignored = true;
                    return property;
                }

                Newtonsoft.Json.Serialization.IValueProvider valueProvider = property.ValueProvider;
                property.ShouldSerialize = owner => NHibernateUtil.IsInitialized(valueProvider.GetValue(owner));
                return property;
            }
        }
    }

    /// <summary>
    /// A page of query results as the JSON reply of an autocomplete: Model is {"Items", "Total"}.
    /// </summary>
    public class NJsonResult<T> : NJsonResult
    {
        public NJsonResult(PageOf<T> pageOf, IEnumerable notifications, bool denyGet)
            : base(new { Items = pageOf.PageOfResults, Total = pageOf.Total }, notifications)
        {
            DenyGet = denyGet;
        }

        /// <summary>
        /// True when the reply is only given to POST requests (as MVC's JsonRequestBehavior.DenyGet).
        /// </summary>
        public bool DenyGet { get; private set; }

        public override void ExecuteResult(ControllerContext context)
        {
            if (DenyGet && context.HttpContext.Request.HttpMethod == "GET")
                throw new System.InvalidOperationException("This JSON reply is not given to GET requests.");

            base.ExecuteResult(context);
        }
    }
}
