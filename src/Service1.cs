using System;
using System.Configuration;
using System.ServiceModel;
using System.Net.Http; 
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GoogleDistance_DriveTime
{
/// <summary>
/// Implements the Project1 IService1 contract
/// </summary>
public class Service1 : IService1
{
    // Saves hClient, distanceResult, and driveTimeResult in between
    // API calls
    private int distanceResult = -1; // Initialized at -1
    /// <summary>
    /// These hold the latest answer between calls: -1 and an empty string when the API finds no
    /// route. A failed request throws instead, so the service call faults.
    /// </summary>
    private string driveTimeResult = "";
    /// <summary>
    /// A single static client is shared by all service instances, so connections are reused instead
    /// of opened for every request.
    /// </summary>
    private static HttpClient hClient = new HttpClient();

    /// <summary>
    /// Test method from template code
    /// </summary>
    /// <param name="value">Unneeded input to display</param>
    /// <returns>Parameter that was passed in, helps to show
    /// that WCF is working correctly</returns>
    public string GetData(int value)
    {
        return string.Format("You entered: {0}", value);
    }

    /// <summary>
    /// Tests DataContract from template code
    /// </summary>
    /// <param name="composite">CompositeType object</param>
    /// <returns>None</returns>
    public CompositeType GetDataUsingDataContract(CompositeType composite)
    {
        if (composite == null)
        {
            throw new ArgumentNullException("composite");
        }
        if (composite.BoolValue)
        {
            composite.StringValue += "Suffix";
        }
        return composite;
    }

    /// <summary>
    /// Sends HttpClient request to Google API and parees it
    /// </summary>
    /// <param name="City1">First input city</param>
    /// <param name="City2">Second input city</param>
    /// <returns>None</returns>
    private async Task SendRequest(string City1, string City2)
    {
        // Make HttpClient request here
        double distReturn;
        string key = "Key Here";
        distReturn = -1;
        try
        {
            // Format and Send API request (HttpClient from Microsoft API doc)
            var streamTask = hClient.GetStringAsync((ConfigurationManager.AppSettings["DistanceMatrixUrl"] ?? "https://maps.googleapis.com/maps/api/distancematrix/json") + "?origins=" + Uri.EscapeDataString(City1) + "&destinations=" + Uri.EscapeDataString(City2) + "&key=" + key);
            var msg = await streamTask;
            // Parse JSON into 3 variables: output (full),
            // distance (with value),
            // driveTime (with text)
            var output = JObject.Parse(msg);
            // The distance value is in metres. Both lookups throw if the response has no rows or
            // elements; an element with no route (status not OK) has no distance or duration.
            var distance = output["rows"][0]["elements"][0]["distance"]?["value"];
            var driveTime = output["rows"][0]["elements"][0]["duration"]?["text"];
            // Calculations to find actual distance from JSON distance
            distReturn = (int?)distance / 1000.0 ?? -1;
            // Math.Round uses banker's rounding by default. For example, 12,345 m gives 12.345,
            // which rounds to 12. And 2,500 m gives 2.5, which rounds to 2.
            distReturn = Math.Round(distReturn);
            distanceResult = (int)distReturn;
            // Sends out a string of the drive time
            driveTimeResult = driveTime?.ToString() ?? "";
        } catch(HttpRequestException excpt)
        {
            // HTTP failures are logged and rethrown. Like JSON or lookup errors, Wait rethrows
            // them wrapped in an AggregateException, so the service call faults.
            Console.WriteLine("{0}", excpt.Message);
            throw;
        }
    }

    /// <summary>
    /// Implements the IService1 GetDistance method with parameterization
    /// using the HTTP Client
    /// </summary>
    /// <param name="City1">First input city</param>
    /// <param name="City2">Second input city</param>
    /// <returns>Distance between cities in KM</returns>
    public int GetDistance(string City1, string City2)
    {
        // Blocks until the request finishes, so the field is read only after it has been updated.
        SendRequest(City1, City2).Wait();
        return distanceResult;
    }

    /// <summary>
    /// Implements the IService1 GetTime method with parameterization
    /// using the HTTP Client
    /// </summary>
    /// <param name="City1">First input city</param>
    /// <param name="City2">Second input city</param>
    /// <returns>Estimated drive time between cities</returns>
    public string GetTime(string City1, string City2)
    {
        SendRequest(City1, City2).Wait();
        return driveTimeResult;
    }
 }
}
