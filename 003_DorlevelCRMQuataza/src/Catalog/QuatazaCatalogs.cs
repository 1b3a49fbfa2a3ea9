/*
 * Groups the string and numeric constants of the Quataza area into nested static holders: lookup
 * keys, controller paths, a session key and shared constants. No logic runs here; every member is
 * a compile-time constant, so its value is copied into each caller when that caller is compiled.
 */
using Dorlevel.CRM.Quataza.Catalog;

namespace Dorlevel.CRM.Quataza.Catalog
{
  public class QuatazaCatalogs
  {
    /// <summary>
    /// Each value here is its LookUp counterpart with "_NEW" added after the leading underscore.
    /// For example, Projects is "_NEW_BelroraProject" here and "_BelroraProject" in LookUp. Code
    /// that switches between the two sets must keep the names in step.
    /// </summary>
    public class LookUp2
    {
      public const string DeliveryCustomers = "_NEW_BelroraDeliveryCustomers";
      public const string DeliveryCustomerAddressList = "_NEW_BelroraDeliveryCustomerAddressList";

      public const string Projects = "_NEW_BelroraProject";
      public const string MasterProjects = "_NEW_BelroraMasterProject";
      public const string Customers = "_NEW_BelroraCustomers";
      public const string Banks = "_NEW_BelroraBanks";
      public const string ResellerProjects = "_NEW_BelroraResellerProject";
      public const string Products = "_NEW_BelroraProducts";
      public const string Resellers = "_NEW_BelroraResellers";
    }

    public class LookUp
    {
      public const string Projects = "_BelroraProject";
      public const string Customers = "_BelroraCustomers";
      public const string DeliveryCustomers = "_BelroraDeliveryCustomers";
    }

    public class Controller
    {
      /// <summary>
      /// These relative paths step up one segment from the current URL before reaching the Quataza
      /// area. A page at a different depth would resolve them elsewhere.
      /// </summary>
      public const string Account = "../Quataza/Account";
      /// <summary>
      /// Most paths come in pairs, a base name and the same name with a 2 suffix. A few, such as
      /// Setting and Target, have only one form, and Company2, Contact2 and Sales2 have only the
      /// suffixed one.
      /// </summary>
      public const string Order = "../Quataza/Order";
      public const string Order2 = "../Quataza/Order2";
      public const string Payment = "../Quataza/Payment";
      public const string Payment2 = "../Quataza/Payment2";
      public const string Basket = "../Quataza/Basket";
      public const string Basket2 = "../Quataza/Basket2";
      public const string Report = "../Quataza/Report";
      public const string Report2 = "../Quataza/Report2";
      public const string Product = "../Quataza/Product";
      public const string Product2 = "../Quataza/Product2";
      public const string Project = "../Quataza/Project";
      public const string Project2 = "../Quataza/Project2";
      public const string Customer = "../Quataza/Customer";
      public const string Customer2 = "../Quataza/Customer2";
      public const string Home = "../Quataza/Home";
      public const string Home2 = "../Quataza/Home2";
      public const string Lookup = "../Quataza/Lookup";
      public const string Lookup2 = "../Quataza/Lookup2";
      public const string WishSuggestOpinion = "../Quataza/WishSuggestOpinion";
      public const string WishSuggestOpinion2 = "../Quataza/WishSuggestOpinion2";
      public const string Visit = "../Quataza/Visit";
      public const string Visit2 = "../Quataza/Visit2";
      public const string PromoCard = "../Quataza/PromoCard";
      public const string PromoCard2 = "../Quataza/PromoCard2";
      public const string PromoCardDocument = "../Quataza/PromoCardDocument";
      public const string ProductExtermination = "../Quataza/ProductExtermination";
      public const string ProductExtermination2 = "../Quataza/ProductExtermination2";
      public const string ProductReturn = "../Quataza/ProductReturn";
      public const string ProductReturn2 = "../Quataza/ProductReturn2";
      public const string CustomerComplaint = "../Quataza/CustomerComplaint";
      public const string CustomerComplaint2 = "../Quataza/CustomerComplaint2";
      public const string ComplaintDocument = "../Quataza/ComplaintDocument";
      public const string Announcement = "../Quataza/Announcement";
      public const string Announcement2 = "../Quataza/Announcement2";
      public const string AnnouncementDocument = "../Quataza/AnnouncementDocument";
      public const string Setting = "../Quataza/Setting";
      public const string Target = "../Quataza/Target";
      public const string Company2 = "../Quataza/Company2";
      public const string Contact2 = "../Quataza/Contact2";
      public const string Sales2 = "../Quataza/Sales2";
    }

    public class Session
    {
      /// <summary>
      /// Key string for a session entry; any reader and writer must use this exact value.
      /// </summary>
      public const string ProjectProduct = "_SM_BELRORA_PROJECTPRODUCT";
    }

    public class Constants
    {
      /// <summary>
      /// The two visit kinds are told apart by the values 1 and 2.
      /// </summary>
      public const int PastResellerCustomerVisit = 1;
      public const int UpcomingResellerCustomerVisit = 2;

      /// <summary>
      /// The card type codes run from 1 to 5, in the same order as the maximum quantities below.
      /// </summary>
      public const int PromoCardTypePromotion = 1;
      public const int PromoCardTypeNumberedCard = 2;
      public const int PromoCardTypeCanvas = 3;
      public const int PromoCardTypeColouring = 4;
      public const int PromoCardTypePlate = 5;

      /// <summary>
      /// Promotion cards allow up to 250; every other card type allows 100.
      /// </summary>
      public const int PromoCardMaximumPromotionQuantity = 250;
      public const int PromoCardMaximumNumberedCardQuantity = 100;
      public const int PromoCardMaximumCanvasQuantity = 100;
      public const int PromoCardMaximumColouringQuantity = 100;
      public const int PromoCardMaximumPlateQuantity = 100;

      /// <summary>
      /// Declared as byte, so comparisons against these values use byte arithmetic rather than int.
      /// </summary>
      public const byte RecordStateInactive = 0;
      public const byte RecordStateActive = 1;

      /// <summary>
      /// Held as the string "-1" rather than a number, so it is compared against string values.
      /// </summary>
      public const string TypeSpecOtherValue = "-1";

      /// <summary>
      /// View is 0 and edit is 1.
      /// </summary>
      public const int PromoCardDocumentView = 0;
      public const int PromoCardDocumentEdit = 1;

      /// <summary>
      /// External is 0 and internal is 1.
      /// </summary>
      public const int AnnouncementTypeExternal = 0;
      public const int AnnouncementTypeInternal = 1;

      /// <summary>
      /// Scale unit used for orders by default.
      /// </summary>
      public const string OrderDefaultScaleUnit = "KL";

      /// <summary>
      /// Name of the key for the active customer's session value.
      /// </summary>
      public const string ActiveCustomerSessionId = "__ActiveCustomerSessionId";
    }
  }
}
