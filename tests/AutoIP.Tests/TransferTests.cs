/*
 * Checks the two ways TcpSendImage moves a file over loopback. First Server and Client transfer a
 * 20,000-byte file, and the received file must equal it byte for byte. Then SendingSide is called
 * on an already connected pair, and the received bytes are compared and the sender must still be
 * connected afterwards. The files live in a fresh random folder under the temp path.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;

namespace AutoIP.Tests
{
    public class TransferTests
    {
        /// <summary>
        /// Binds to port 0 so the system picks an unused port, reads that port, and releases it for
        /// the server to take.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void ServerReceivesExactlyWhatClientSendsOverALongerFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string sent = Path.Combine(dir, "sent.bmp"), got = Path.Combine(dir, "got.bmp");
            // Multiplying by 7 and truncating to a byte gives a repeating but non-constant pattern
            // over the 20,000 bytes.
            var data = Enumerable.Range(0, 20000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(sent, data);
            // The target already holds 50,000 zero bytes, more than the data. Exact equality
            // afterwards therefore shows the file was replaced, not just overwritten at its start.
            File.WriteAllBytes(got, new byte[50000]);
            var t = new TcpSendImage();
            int port = FreePort();
            var server = Task.Run(() => t.Server(IPAddress.Loopback, port, got));
            // The client is retried every 50 ms while the server task may not be listening yet.
            // The filter lets the 51st SocketException through and fail the test.
            for (int i = 0; ; i++)
            {
                try { t.Client(IPAddress.Loopback, port, sent); break; }
                catch (SocketException) when (i < 50) { System.Threading.Thread.Sleep(50); }
            }
            // Server must return within 5 s of the client finishing, or the test fails.
            Assert.True(server.Wait(5000));
            Assert.Equal(data, File.ReadAllBytes(got));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (var sender = new TcpClient())
            {
                sender.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (var receiver = listener.AcceptTcpClient())
                {
                    t.SendingSide(sender, sent);
                    Assert.True(sender.Connected);
                    // SendingSide leaves the socket open, so the test shuts down the send half
                    // itself; that lets the receiver's CopyTo reach end of stream.
                    sender.Client.Shutdown(SocketShutdown.Send);
                    var ms = new MemoryStream();
                    receiver.GetStream().CopyTo(ms);
                    Assert.Equal(data, ms.ToArray());
                }
            }
            listener.Stop();
        }
    }
}
