namespace Dorlevel.CRM.Quataza.Controllers
{
  /// <summary>
  /// This class has no members of its own; all behaviour comes from QuatazaBaseController.
  /// </summary>
  public class CustomerController : QuatazaBaseController
  {
  }
}
