// Namespaces that callers import without using any of their types; one from another assembly is seen only
// where it holds a type.
namespace SaleUtility.Helpers
{
    internal class Namespace
    {
    }
}
