using System.Resources;

namespace Dorlevel.CRM.Web.Models
{
    /// <summary>
    /// Adds to a page (Source) the toolbar buttons that PerpareButtonViews builds.
    /// </summary>
    public abstract class PageExtension
    {
        public PageSource Source { get; set; }

        /// <summary>
        /// The texts of the page the extension adds to.
        /// </summary>
        public ResourceManager LocalResourceManager
        {
            get { return Source.LocalResourceManager; }
        }

        public ButtonView[] ButtonViews
        {
            get { return PerpareButtonViews(); }
        }

        protected virtual ButtonView[] PerpareButtonViews()
        {
            return new ButtonView[0];
        }
    }
}
