// Namespaces that callers import; one from another assembly is seen only where it holds a type.
namespace Dorlevel.CRM.Quataza.Base
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Business
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.BusinessLogic.Repository
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Common
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Common.Controls
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.DataAccess.Model
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Dto.Report
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Entity.Extensions
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Entity.Report
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Helpers
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Presentation
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Resource
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Service
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Setting
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Transaction
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Web.Helpers
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.CRM.Quataza.Web.Reporter.DataSources
{
    internal class Namespace
    {
    }
}
