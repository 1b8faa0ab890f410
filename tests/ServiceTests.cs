using System;
using System.ServiceModel;
using Xunit;

namespace GoogleDistance_DriveTime.Tests
{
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
    }
}
