/*
 * Delegate shape for a callback that receives one value as object and returns the string to show
 * for it.
 */
namespace Dorlevel.CRM.Quataza.Lib
{
    public delegate string DataColumnRenderHandler(object data);
}
