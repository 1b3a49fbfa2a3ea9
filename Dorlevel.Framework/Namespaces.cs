/*
 * Declares an empty internal class named Namespace in each namespace listed here, so that every
 * one of these namespaces exists in the assembly. A using directive naming a namespace that has no
 * types anywhere fails to compile, so removing one of these classes can break files that import
 * that namespace. Because each class lives in a different namespace, the shared name causes no
 * clash. Because each class is internal and empty, code outside the assembly cannot see it.
 */
namespace Dorlevel.Framework.Common
{
    /// <summary>
    /// Dorlevel.Framework.Common gets this class even though its sub-namespaces below have their
    /// own; a using directive for a parent namespace needs a type in that exact namespace.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.Mvc.Models
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.View.Helpers
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Business
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Common.CustomParameter
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Common.Interface
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Common.Mail
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.ApplicationVariables
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.BusinessLogic
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.Configuration
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.DataAccess.Attributes
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.DataAccess.Persister
{
    /// <summary>
    /// Core.DataAccess.Persister is a separate namespace from Dorlevel.Framework.Persister, which
    /// holds NPersister; importing one does not bring in the other.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.DataAccess.Service
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.ExceptionHandling
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.Repositories
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.Security.Account
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.Security.Principal
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Core.Web.Mvc
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Criterion
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.Criteria
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.DataAccess.Criteria
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.Extensions
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.Interface
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.Partial
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.Verification
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Exceptions
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Exceptions.Service
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Mail
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Operation.RDLReport.GroupReport.Helper.Dto
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Persister.Query.NHql.Parse
{
    /// <summary>
    /// Declaring a nested namespace such as Persister.Query.NHql.Parse also brings its parent
    /// namespaces into existence, but a using directive for a parent only compiles if some type is
    /// declared directly in it.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Persister.Repository
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Resource.Common
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.SharedViews.Resource
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Statics
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Types.QueryBuilder
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Utility
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Utils.Generic
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Utils.Object
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Utils.ObjectUtils
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Utils.Repository
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.Controllers
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.Extensions
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.Mvc.Localization
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.SessionManager
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.UI.Helpers.DorlevelHtmlHelper
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.UI.Helpers.Grid
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.UI.Helpers.Menu
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Web.Utility
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Persister.Attributes
{
    /// <summary>
    /// Like every entry above, this one only has to exist; a new namespace that files import but
    /// that has no types can be added the same way.
    /// </summary>
    internal class Namespace
    {
    }
}
