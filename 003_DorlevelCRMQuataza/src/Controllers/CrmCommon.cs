/*
 * Declares an empty internal class, visible only inside this assembly.
 */
namespace Dorlevel.CRM.Quataza.Controllers
{
  internal class CrmCommon
  {
  }
}
