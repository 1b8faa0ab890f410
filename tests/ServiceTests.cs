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
            // A new host opens for each call and is disposed afterwards, which frees the port for
            // the next test.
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
        public void GetDistanceSendsTheWholeNameAndRoundsToKilometres()
        {
            using (DistanceMatrix.Program.Start())
            {
                Call(service =>
                {
                    Assert.Equal(2789, service.GetDistance("Seattle, WA", "Chicago"));
                    // The whole name matches first, so this picks the Maine entry rather than
                    // Portland, Oregon.
                    Assert.Equal(158, service.GetDistance("Portland, ME", "Boston"));
                });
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
        public void WithNothingListeningGetDistanceAndGetTimeFault()
        {
            Call(service =>
            {
                Assert.ThrowsAny<FaultException>(() => service.GetDistance("Seattle", "Chicago"));
                Assert.ThrowsAny<FaultException>(() => service.GetTime("Seattle", "Chicago"));
            });
        }

        [Fact]
        public void UnknownCityGivesNoDistanceAndNoTime()
        {
            using (DistanceMatrix.Program.Start())
            {
                Call(service =>
                {
                    Assert.Equal(-1, service.GetDistance("Atlantis", "Chicago"));
                    Assert.Equal("", service.GetTime("Atlantis", "Chicago"));
                });
            }
        }
    }
}
