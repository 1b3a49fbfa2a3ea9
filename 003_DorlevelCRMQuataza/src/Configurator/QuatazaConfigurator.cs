/*
 * Registers three lookup definitions with the shared LookUp registry: customers, delivery
 * customers and projects. Each is keyed by a catalog key string and gets its autocomplete from an
 * action on the Quataza lookup controller. Codes are marked as integers and the columns to return
 * are listed separated by semicolons. The keys can be resolved only after Initialize has run.
 */
using Dorlevel.CRM.Model;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.Framework.Web;
using Dorlevel.Framework.Web.CatalogRepository;
using System.Web.Routing;

namespace Dorlevel.CRM.Quataza.Configurator
{
    public class QuatazaConfigurator
    {
        public static void Initialize()
        {
           
            // Customer lookup: autocomplete goes through GetCustomers, while the popup uses the
            // shared IdCodeName controller with no action of its own set.
            LookUp.Register(new LookUpDefinition
            {
                CatalogKey = "_BelroraCustomers",
                AutoCompleteController = "../Quataza/Lookup",
                AutoCompleteAction = "GetCustomers",
                Edit = false,
                EntityName = "CustomerSimpleEntity",
                FullEntityName = "Dorlevel.CRM.Entity.CustomerSimpleEntity,Dorlevel.CRM.Entity",
                LookUpController = "../CRMCommon/IdCodeName",
                
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });

            // Unlike the customer lookup, the popup uses its own action on the Quataza lookup
            // controller rather than the shared IdCodeName one.
            LookUp.Register(new LookUpDefinition
            {
                CatalogKey = "_BelroraDeliveryCustomers",
                AutoCompleteController = "../Quataza/Lookup",
                AutoCompleteAction = "GetDeliveryCustomers",
                Edit = false,
                EntityName = "CustomerLookupEntity",
                FullEntityName = "Dorlevel.CRM.Entity.CustomerLookupEntity,Dorlevel.CRM.Entity",
                LookUpController = "../Quataza/Lookup",
                LookUpAction = "LookUpDeliveryCustomer",

                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });

            // The project lookup is the only one of the three that sets a custom edit target,
            // CustomAdd on IdCodeName. The catalog key is passed again as a route value, so that
            // action can tell which catalog to add to. It must stay equal to CatalogKey.
            LookUp.Register(new LookUpDefinition
            {
                CatalogKey = "_BelroraProject",
                AutoCompleteController = "../Quataza/Lookup",
                AutoCompleteAction = "GetProjects",
                Edit = false,
                EntityName = "BELRORA_ProjectEntity",
                FullEntityName = "Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity,Dorlevel.CRM.Quataza",
                LookUpController = "../CRMCommon/IdCodeName",
                CustomEditController = "../CRMCommon/IdCodeName",
                CustomEditAction = "CustomAdd",
                CustomEditRouteDictionary = new RouteValueDictionary { { "catalogKey", "_BelroraProject" } },
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });

        }
    }
}
