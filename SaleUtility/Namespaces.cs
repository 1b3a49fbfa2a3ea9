// Namespaces that callers import without using any of their types.
namespace SaleUtility.Helpers
{
}
