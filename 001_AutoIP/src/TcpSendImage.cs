using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace AutoIP
{
    class TcpSendImage
    {
        // Receives an image from a client.
        public void Server(IPAddress address, int port, string imagePath)
        {
            // Accepts a single client and writes everything it sends until that client closes the
            // connection, then stops listening.
            TcpListener listener = new TcpListener(address, port);
            listener.Start();
            try
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                using (var output = File.Create(imagePath))
                    stream.CopyTo(output);
            }
            finally
            {
                listener.Stop();
            }
        }

        // Sends an image to the server.
        public void Client(IPAddress address, int port, string imagePath)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(address, port);
                using (var stream = client.GetStream())
                using (var input = File.OpenRead(imagePath))
                    input.CopyTo(stream);

                // Closing the connection ends the receiver's read, which is how the receiver knows
                // the image is complete.
                client.Close();
            }
        }

        /// <summary>
        /// Writes the file in 8 KB chunks and leaves the connection open. The caller owns the
        /// socket and closes it.
        /// </summary>
        public void SendingSide(TcpClient socket, string imagePath)
        {
            int read;
            byte[] data = new byte[8 * 1024];

            NetworkStream stream = socket.GetStream();

            // prepare the file for reading
            // open it in a buffered stream
            using (FileStream fileStream = File.OpenRead(imagePath))
            {
                // read the image into the data byte[]
                while ((read = fileStream.Read(data, 0, data.Length)) > 0)
                {
                    // write each byte to the network stream
                    stream.Write(data, 0, read);
                }
            }

            // flush the stream
            stream.Flush();
        }
    }
}
