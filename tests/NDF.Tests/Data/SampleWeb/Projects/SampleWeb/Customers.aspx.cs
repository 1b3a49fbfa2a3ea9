/*
 * Sample page code-behind that uses the SampleEntity type, so building the sample needs that
 * assembly.
 */
using System;
using System.Web.UI;
using SampleEntity;

namespace SampleWeb.Projects.SampleWeb
{
    public partial class Customers : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = typeof(Customer).Name;
        }
    }
}
