// Namespaces that callers import; one from another assembly is seen only where it holds a type.

namespace Dorlevel.CRM.Business.Common.User
{
    /// <summary>
    /// Internal and empty, so it adds no public type and no member. Its only effect is that this
    /// namespace is declared in this assembly.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.BusinessLogic
{
    /// <summary>
    /// Every class in this file has the same simple name. They do not clash because each sits in a
    /// different namespace, so each full name differs.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Callback
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Common
{
    /// <summary>
    /// Because Dorlevel.CRM.Common exists, code inside any Dorlevel.CRM namespace that writes
    /// Common.Data binds to Dorlevel.CRM.Common.Data, not Dorlevel.Common.Data. A using directive
    /// at file level, outside the namespace, is resolved from the global namespace instead.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Common.Classes
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Common.Config
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Common.Data
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Common.Entity
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Common.Util
{
    /// <summary>
    /// Code in this assembly that imports two of these namespaces cannot write Namespace alone,
    /// since the simple name is then ambiguous; it needs the full name.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Communication.Provider
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Configurator
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.DTO
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Dto.QueryResult
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Common
{
    /// <summary>
    /// Inside namespace Dorlevel.CRM.Entity, where the entity classes are declared, a name
    /// beginning Common. binds here rather than to Dorlevel.CRM.Common.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Communication
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Crm.Staff
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Customer
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Customization
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.DefinitionsDetail
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Enumeration
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.FileUpload
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Main
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Product
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Project
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Entity.Sale
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Files
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Framework
{
    /// <summary>
    /// Inside any Dorlevel.CRM namespace, Framework. now binds to Dorlevel.CRM.Framework, so a
    /// reference to Dorlevel.Framework written there must be fully qualified. The files shown keep
    /// their Dorlevel.Framework using directives at file level, where this does not apply.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Framework.Repository
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Helper
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Logger
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Lookup
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Areas.BELRORAEntityAuxiliary.ViewData
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Common.DocModel
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Controls
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Form
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Models.CreateContracts
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Report.Parameters
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Main.Validations
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Model
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Report.DataAccess
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Report.DataAccess.Model
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Reporting.Engine
{
    /// <summary>
    /// The effect is the same as for Framework: inside Dorlevel.CRM, Reporting.Engine binds to
    /// Dorlevel.CRM.Reporting.Engine rather than to Dorlevel.Reporting.Engine.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Reporting.Entity.Output
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Resource.Properties
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Resources
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Sale
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Transaction.Product
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Transaction.Sale
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Utils
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Areas.Barter.Models
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Attributes
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Content
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Controllers
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Models.Grid
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Mvc.Controllers
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Mvc.Controls
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Web.Mvc.Provider
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.WebForms.Report
{
    /// <summary>
    /// No namespace that another file here declares with a type of its own, such as
    /// Dorlevel.CRM.Lib or Dorlevel.CRM.Main.Models, has an entry in this list.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Data
{
    /// <summary>
    /// Declared here although it lies outside Dorlevel.CRM. A namespace is not owned by one
    /// assembly, so types of this namespace in referenced assemblies sit beside this one.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Data.Provider
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.DataExchange.DataProvider
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Mvc.Configuration
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Mvc.Controls
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Mvc.Controls.Html
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Mvc.Controls.Model
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Common.Mvc.Controls.Reporting
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Reporting.Engine
{
    /// <summary>
    /// Parent of the namespaces that hold RDLReportInput and RCDataParameterCollection. A using
    /// directive for it in this assembly also brings this Namespace class into scope.
    /// </summary>
    internal class Namespace
    {
    }
}

namespace Dorlevel.Reporting.Engine.Common
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Reporting.Engine.Contract.Adapter
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Reporting.Engine.Contract.Entity
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Reporting.Engine.RDL
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Reporting.Engine.RDL.RDLTypes.Enums
{
    /// <summary>
    /// Deleting this class removes this namespace from the assembly, as nothing else here declares
    /// it. A using directive for it then compiles only if a referenced assembly declares it.
    /// </summary>
    internal class Namespace
    {
    }
}

