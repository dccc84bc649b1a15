/*
 * Checks SimpleHttpClient.RestGet against a one-shot HttpListener on a free loopback port. The
 * served status and body come back in the result, and the request carries the user, worker and
 * version headers, plus Basic authorization only when a token is given. A server that answers with
 * an error, or no server at all, yields status -1 with the reason as text. Each test picks a port,
 * starts the listener before calling RestGet, then awaits the listener task to read the headers
 * the client sent.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ZennoTo.Network;
using Xunit;

namespace ZennoTo.Tests
{
    public class SimpleHttpClientTests
    {
        /// <summary>
        /// Binding to port 0 lets the operating system pick an unused port, and the listener is
        /// stopped at once so that the HttpListener can take that port.
        /// </summary>
        private static int freePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Answers one request on 127.0.0.1 with the status and body given, and hands back the
        /// request's headers.
        /// </summary>
        private static Task<NameValueCollection> serveOnce(string url, int status, string body)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            // Start runs before Task.Run, so the listener already accepts connections when the
            // caller sends its request.
            listener.Start();

            return Task.Run(() =>
            {
                // The using closes the listener once its single context has been answered.
                using (listener)
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                    return context.Request.Headers;
                }
            });
        }

        [Theory]
        [InlineData("dXNlcjpwYXNz")]
        [InlineData(null)]
        public async Task RestGetReturnsTheBodyAndSendsTheInstallerHeaders(string auth)
        {
            string url = string.Format("http://127.0.0.1:{0}/", freePort());
            Task<NameValueCollection> request = serveOnce(url, 200, "{\"version\": \"1.0\"}");

            var response = SimpleHttpClient.RestGet(url + "api/v1/update", auth, "alice");
            NameValueCollection headers = await request;

            Assert.Equal(200, response.Status);
            Assert.Equal("{\"version\": \"1.0\"}", response.Response);
            Assert.Equal("alice", headers["X-JalsaVel-User"]);
            Assert.Equal("Setup", headers["X-JalsaVel-Worker"]);
            Assert.StartsWith("Setup_", headers["X-JalsaVel-Version"]);
            // With a null token no Authorization header arrives; otherwise the header is the token
            // with a "Basic " prefix.
            Assert.Equal(auth == null ? null : "Basic " + auth, headers["Authorization"]);
        }

        [Fact]
        public async Task RestGetGivesMinusOneAndTheReasonWhenTheServerFailsOrIsAbsent()
        {
            string url = string.Format("http://127.0.0.1:{0}/", freePort());
            Task<NameValueCollection> request = serveOnce(url, 404, "no release");

            var notFound = SimpleHttpClient.RestGet(url + "api/v1/update", null, "alice");
            await request;
            // A second fresh port with nothing listening makes the connection itself fail, unlike
            // the 404 case, where the server does answer.
            var nobody = SimpleHttpClient.RestGet(string.Format("http://127.0.0.1:{0}/api/v1/update", freePort()), null, "alice");

            Assert.Equal(-1, notFound.Status);
            Assert.Contains("404", notFound.Response);
            Assert.Equal(-1, nobody.Status);
            Assert.Contains("HttpRequestException", nobody.Response);
        }
    }
}
