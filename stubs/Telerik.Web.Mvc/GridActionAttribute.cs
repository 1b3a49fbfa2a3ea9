// Stand-in for Telerik Extensions for ASP.NET MVC: the filter of the actions that serve Ajax grids.

using System;
using System.Linq;
using System.Web.Mvc;

namespace Telerik.Web.Mvc
{
    /// <summary>
    /// Binds the action's GridCommand parameter from the request and answers the GridModel that
    /// the action returns as the model of its view result with JSON.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class GridActionAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// True when the action pages the data itself; otherwise the attribute cuts the page out
        /// of the model's data.
        /// </summary>
        public bool EnableCustomBinding { get; set; }

        /// <summary>
        /// The grid whose values are read ("{GridName}-page", ...); empty reads "page", "size" and
        /// "orderBy".
        /// </summary>
        public string GridName { get; set; }

        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            var parameter = filterContext.ActionDescriptor.GetParameters()
                .FirstOrDefault(p => p.ParameterType == typeof(GridCommand));
            if (parameter == null)
                return;

            filterContext.ActionParameters[parameter.ParameterName] = ReadCommand(filterContext.Controller.ValueProvider);
        }

        public override void OnActionExecuted(ActionExecutedContext filterContext)
        {
            var viewResult = filterContext.Result as ViewResultBase;
            var model = viewResult != null ? viewResult.ViewData.Model as GridModel : null;
            if (model == null)
                return;

            if (!EnableCustomBinding && model.Data != null)
            {
                var command = ReadCommand(filterContext.Controller.ValueProvider);
                var rows = model.Data.Cast<object>().ToList();
                model = new GridModel(command.PageSize > 0 ? rows.Skip((command.Page - 1) * command.PageSize).Take(command.PageSize).ToList() : rows, rows.Count);
            }

            filterContext.Result = new JsonResult
            {
                Data = new { data = model.Data, total = model.Total },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        private GridCommand ReadCommand(IValueProvider values)
        {
            string prefix = String.IsNullOrEmpty(GridName) ? "" : GridName + "-";
            int page, size;
            Int32.TryParse(ReadValue(values, prefix + "page"), out page);
            Int32.TryParse(ReadValue(values, prefix + "size"), out size);
            return GridCommand.Parse(page, size, ReadValue(values, prefix + "orderBy"));
        }

        private static string ReadValue(IValueProvider values, string key)
        {
            var result = values.GetValue(key);
            return result != null ? result.AttemptedValue : null;
        }
    }
}
