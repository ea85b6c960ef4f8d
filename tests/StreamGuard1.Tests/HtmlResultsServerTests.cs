/*
 * Starts the HTML results server on a free port with a shipped configuration whose protocol
 * statuses are set by hand, then fetches the page over a raw TCP socket and checks its rows,
 * totals and stylesheet link. Each fetch is a new request, so it renders the configuration as it
 * stands at that moment. The last check depends on that when it clears the CSS override and
 * fetches again without restarting the server.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using com.allario.service;
using StreamGuard1.model.configuration;
using Xunit;

namespace StreamGuard1.Tests
{
    public class HtmlResultsServerTests
    {
        private static string get(int port)
        {
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            {
                NetworkStream stream = client.GetStream();
                byte[] request = Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n");
                stream.Write(request, 0, request.Length);
                // ReadToEnd returns only once the server closes the connection, so the string
                // holds the status line, headers and body together.
                return new StreamReader(stream).ReadToEnd();
            }
        }

        [Fact]
        public void ThePageHasARowPerEnabledProtocolClassedByStatus()
        {
            Configuration configuration = ConfigurationTests.shipped();
            int port = MonitorServiceTests.freePort();
            configuration.HtmlResultsSettings.HttpServerPort = port;
            configuration.HtmlResultsSettings.OverrideCssUrl = "http://localhost/own.css";
            Channel news = configuration.StreamSettings.getChannel("News");
            news.getProtocol("mms").Status = "OK";
            news.getProtocol("http").Status = "ERR";
            configuration.StreamSettings.getChannel("Sports").getProtocol("http").ProtocolEnabled = false;
            new HtmlResultsServer(configuration).start();

            string page = get(port);

            Assert.StartsWith("HTTP/1.1 200 OK", page);
            Assert.Contains("<tr class=\"status_passed\"><td id=\"name\">News</td><td id=\"server\">Local</td><td id=\"url\">mms://localhost:8000/</td>", page);
            Assert.Contains("<tr class=\"status_failed\"><td id=\"name\">News</td><td id=\"server\">Local</td><td id=\"url\">http://localhost:8000/</td>", page);
            Assert.DoesNotContain("Sports", page);
            // The totals are expected to count only enabled rows: News mms OK counts as passed,
            // News http ERR as failed, and with Sports disabled nothing is left unknown.
            Assert.Contains("Passed: 1 | Failed: 1 | Unknown: 0", page);
            Assert.Contains("href=\"http://localhost/own.css\"", page);

            configuration.HtmlResultsSettings.OverrideCssUrl = "";
            Assert.Contains("href=\"" + HtmlResultsWorker.DEFAULT_CSS_URL + "\"", get(port));
        }
    }
}
