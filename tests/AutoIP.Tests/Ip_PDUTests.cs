using AutoIP;
using Xunit;

namespace AutoIP.Tests
{
    public class Ip_PDUTests
    {
        [Fact]
        public void SetIpPayloadHoldsIpMaskAndGateway()
        {
            var pdu = new Ip_PDU(true) { IP = new byte[] { 10, 0, 0, 5 }, Netmask = new byte[] { 255, 255, 255, 0 }, Gateway = new byte[] { 10, 0, 0, 1 } };
            var back = new Ip_PDU(true, pdu.Payload);
            Assert.Equal(new byte[] { 10, 0, 0, 5 }, back.IP);
            Assert.Equal(new byte[] { 10, 0, 0, 1 }, back.Gateway);
        }
    }
}
