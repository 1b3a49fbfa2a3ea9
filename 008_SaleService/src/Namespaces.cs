// Namespaces that callers import; one from another assembly is seen only where it holds a type.
namespace SaleService.Common.Resource
{
    internal class Namespace
    {
    }
}
