using System.Collections.Generic;

namespace Dorlevel.CRM.Web.Mvc
{
    /// <summary>
    /// The validation errors an action finds in a request's input; CRM2Controller's replies carry them.
    /// </summary>
    public class ModelValidation
    {
        public ModelValidation()
        {
            Errors = new List<string>();
        }

        public IList<string> Errors { get; private set; }

        public void AddError(string message)
        {
            Errors.Add(message);
        }
    }
}
