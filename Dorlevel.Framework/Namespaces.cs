namespace Dorlevel.Framework.Common
{
    internal class Namespace
    {
    }
}

namespace Dorlevel.Framework.Entity.Attributes
{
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
