/*
 * Registers eight lookup definitions in CatalogRepository.LookUp, under keys prefixed
 * _NEW_Belrora, when Initialize is called. Every definition routes autocomplete to an action on
 * ../Quataza/Lookup2 and opens lookups through ../CRMCommon/IdCodeNameNew. Each one also returns
 * Code, Name and Description, treats codes as integers and disables editing. The definitions
 * differ in key, autocomplete action and entity type, and in whether a LookUpAction is set. The
 * entity is given twice: as a short name, and as an assembly-qualified name of the form type,
 * assembly.
 */
using Dorlevel.Framework.Web;
using CatalogRepository = Dorlevel.Framework.Web.CatalogRepository;
using Dorlevel.Framework.Web.UI.Helpers.Menu;

namespace Dorlevel.CRM.Quataza.Configurator
{
    public class QuatazaNewConfigurator
    {
        /// <summary>
        /// Static. The keys below are registered only when this runs, so it has to be called before
        /// anything looks them up.
        /// </summary>
        public static void Initialize()
        {
            // Customers and resellers share CustomerSimpleEntity from the CRM entity assembly and
            // differ only in key and autocomplete action.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraCustomers",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetCustomers",
                Edit = false,
                EntityName = "CustomerSimpleEntity",
                FullEntityName = "Dorlevel.CRM.Entity.CustomerSimpleEntity,Dorlevel.CRM.Entity",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });
            // Same shape as the customer lookup; only the key and the GetResellers action change,
            // so both return the same entity.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraResellers",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetResellers",
                Edit = false,
                EntityName = "CustomerSimpleEntity",
                FullEntityName = "Dorlevel.CRM.Entity.CustomerSimpleEntity,Dorlevel.CRM.Entity",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });
            // Delivery customers switch to CustomerLookupEntity and set LookUpAction to LookUpNew.
            // Apart from the reseller project definition, the others leave LookUpAction unset.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraDeliveryCustomers",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetDeliveryCustomers",
                Edit = false,
                EntityName = "CustomerLookupEntity",
                FullEntityName = "Dorlevel.CRM.Entity.CustomerLookupEntity,Dorlevel.CRM.Entity",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                LookUpAction = "LookUpNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });
            // Projects and reseller projects share BELRORA_ProjectEntity. Only the reseller variant
            // sets LookUpAction.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraProject",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetProjects",
                Edit = false,
                EntityName = "BELRORA_ProjectEntity",
                FullEntityName = "Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity,Dorlevel.CRM.Quataza",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });
            // Matches the project definition apart from the key, the GetResellerProjects action
            // and the LookUpAction entry.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraResellerProject",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetResellerProjects",
                Edit = false,
                EntityName = "BELRORA_ProjectEntity",
                FullEntityName = "Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity,Dorlevel.CRM.Quataza",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                LookUpAction = "LookUpNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });
            // Master projects use their own BELRORA_ProjectMasterEntity from the module assembly
            // Dorlevel.CRM.Quataza. Like projects, they return Code, Name and Description with
            // integer codes and no LookUpAction.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraMasterProject",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetMasterProjects",
                Edit = false,
                EntityName = "BELRORA_ProjectMasterEntity",
                FullEntityName = "Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectMasterEntity,Dorlevel.CRM.Quataza",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });

            // Banks are read through BELRORA_BanksWithContractEntity from this module's assembly, not
            // from the CRM entity assembly.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraBanks",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetBanks",
                Edit = false,
                EntityName = "BELRORA_BanksWithContractEntity",
                FullEntityName = "Dorlevel.CRM.Quataza.Entity.BELRORA_BanksWithContractEntity,Dorlevel.CRM.Quataza",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });

            // Products go back to the CRM entity assembly with ProductSimpleEntity. ReturnColumns
            // is one semicolon-separated string that names the returned columns, the same three
            // used by every definition here.
            CatalogRepository.LookUp.Register(new LookUpDefinition()
            {
                CatalogKey = "_NEW_BelroraProducts",
                AutoCompleteController = "../Quataza/Lookup2",
                AutoCompleteAction = "GetProducts",
                Edit = false,
                EntityName = "ProductSimpleEntity",
                FullEntityName = "Dorlevel.CRM.Entity.ProductSimpleEntity,Dorlevel.CRM.Entity",
                LookUpController = "../CRMCommon/IdCodeNameNew",
                ReturnColumns = "Code;Name;Description",
                CodeIsInteger = true
            });
        }
    }
}
