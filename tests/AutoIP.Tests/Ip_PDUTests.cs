/*
 * Round-trips Ip_PDU in both of its modes. With true, the payload is address, netmask and gateway,
 * 12 bytes, and parsing it leaves Ls_no null. With false, a flag byte and a 16-byte serial follow,
 * and the same constructor with a payload reads every field back.
 */
using System.Linq;
using Xunit;

namespace AutoIP.Tests
{
    public class Ip_PDUTests
    {
        [Fact]
        public void BuildsAndReadsBothPayloads()
        {
            var set = new Ip_PDU(true) { IP = new byte[] { 10, 0, 0, 5 }, Netmask = new byte[] { 255, 255, 255, 0 }, Gateway = new byte[] { 10, 0, 0, 1 } };
            Assert.Equal(12, set.Payload.Length);
            var back = new Ip_PDU(true, set.Payload);
            Assert.Equal(new byte[] { 10, 0, 0, 5 }, back.IP);
            Assert.Equal(new byte[] { 255, 255, 255, 0 }, back.Netmask);
            Assert.Equal(new byte[] { 10, 0, 0, 1 }, back.Gateway);
            Assert.Null(back.Ls_no);

            var serial = Enumerable.Range(1, 16).Select(i => (byte)i).ToArray();
            var send = new Ip_PDU(false) { IP = new byte[] { 1, 2, 3, 4 }, Netmask = new byte[] { 5, 6, 7, 8 }, Gateway = new byte[] { 9, 10, 11, 12 }, Flag = 0x7F, Ls_no = serial };
            // The length is 4 + 4 + 4 + 1 + 16 = 29.
            Assert.Equal(29, send.Payload.Length);
            // The fields are laid out in property order with no separators: bytes 1 to 12, then
            // 0x7F, then the serial 1 to 16.
            Assert.Equal(Enumerable.Range(1, 12).Select(i => (byte)i).Concat(new byte[] { 0x7F }).Concat(serial), send.Payload);
            var read = new Ip_PDU(false, send.Payload);
            Assert.Equal(0x7F, read.Flag);
            Assert.Equal(serial, read.Ls_no);
        }
    }
}
