using System;
using System.ServiceModel;
using Xunit;

namespace GoogleDistance_DriveTime.Tests
{
    /// <summary>
    /// All tests stay in this one class, so xunit runs them one at a time on the host's and the
    /// stand-in's ports.
    /// </summary>
    public class ServiceTests
    {
        static void Call(Action<IService1> calls)
        {
            using (Program.Open())
            {
                var factory = new ChannelFactory<IService1>(new BasicHttpBinding(), Program.Address);
                calls(factory.CreateChannel());
                factory.Abort();
            }
        }

        [Fact]
        public void GetDataEchoesTheValue()
        {
            Call(service => Assert.Equal("You entered: 42", service.GetData(42)));
        }

        [Fact]
        public void GetDataUsingDataContractAppendsSuffixOnlyWhenBoolValueIsSet()
        {
            Call(service =>
            {
                Assert.Equal("aSuffix", service.GetDataUsingDataContract(new CompositeType { StringValue = "a" }).StringValue);
                Assert.Equal("a", service.GetDataUsingDataContract(new CompositeType { BoolValue = false, StringValue = "a" }).StringValue);
                Assert.ThrowsAny<FaultException>(() => service.GetDataUsingDataContract(null));
            });
        }

        [Fact]
        public void GetDistanceSendsTheTextBeforeTheCommaAndRoundsToKilometres()
        {
            using (DistanceMatrix.Program.Start())
            {
                Call(service => Assert.Equal(2789, service.GetDistance("Seattle, WA", "Chicago")));
            }
        }

        [Fact]
        public void GetTimeReturnsTheDriveTimeText()
        {
            using (DistanceMatrix.Program.Start())
            {
                Call(service => Assert.Equal("2 hours 56 mins", service.GetTime("Seattle", "Portland")));
            }
        }

        [Fact]
        public void WithNothingListeningGetDistanceAndGetTimeGiveTheInitialResults()
        {
            Call(service =>
            {
                Assert.Equal(-1, service.GetDistance("Seattle", "Chicago"));
                Assert.Equal("", service.GetTime("Seattle", "Chicago"));
            });
        }

        [Fact]
        public void UnknownCityIsAFault()
        {
            using (DistanceMatrix.Program.Start())
            {
                Call(service => Assert.ThrowsAny<FaultException>(() => service.GetDistance("Atlantis", "Chicago")));
            }
        }
    }
}
