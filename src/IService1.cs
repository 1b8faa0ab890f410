using System.ServiceModel;

namespace GoogleDistance_DriveTime
{
    /// <summary>
    /// Interface for Project1 containing the service methods to be
    /// included in the endpoint
    /// </summary>
    [ServiceContract]
    public interface IService1
    {
        /// <summary>
        /// Only members marked OperationContract are exposed on the endpoint.
        /// </summary>
        [OperationContract]
        string GetData(int value);

        [OperationContract]
        CompositeType GetDataUsingDataContract(CompositeType composite);

        /// <summary>
        /// The parameter names appear in the message, so renaming them changes what clients must
        /// send.
        /// </summary>
        [OperationContract]
        int GetDistance(string City1, string City2);

        [OperationContract]
        string GetTime(string City1, string City2);
    }
}
