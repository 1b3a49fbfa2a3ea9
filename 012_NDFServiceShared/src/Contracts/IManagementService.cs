using System.ServiceModel;

namespace NDF.Service.Shared.Contracts
{
    [ServiceContract(Namespace = "http://www.vendor.example/ndf")]
    public interface IManagementService
    {
        /// <summary>
        /// All settings of the management service as key=value lines.
        /// </summary>
        [OperationContract]
        string GetSettings();
    }
}
