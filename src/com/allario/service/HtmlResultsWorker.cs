/*
 * Serves one HTTP request on an already accepted socket by rendering the stream check status page
 * and then closing the connection. The constructor stores the socket and configuration and sets a
 * one-second linger. Run then calls generateHtml, which fills the HtmlTemplate resource with the
 * stylesheet URL, one table row per enabled protocol and the passed, failed and unknown totals.
 * Run wraps the page in a fixed 200 response, writes it out in chunks and closes the socket. Each
 * instance is good for one Run, since Run closes the socket and clears the field at the end.
 */
using System;
using System.Text;
using System.Net.Sockets;

using StreamGuard1.model.configuration;
using StreamGuard1;
using StreamGuard1.constants;
using StreamGuard1.service;
using System.Collections;

using System.Web;

using com.allario.Properties;

namespace com.allario.service
{
    class HtmlResultsWorker
    {
        public const string DEFAULT_CSS_URL = "http://www.vendor-site.example/html-results/style.css";

        private Socket socket;
        private Configuration configuration;

        /// <summary>
        /// Only the socket reference is copied into the field, so clearing the field in Run does
        /// not null the caller's variable, even though the parameter is passed by ref.
        /// </summary>
        public HtmlResultsWorker(ref Socket socket, Configuration configuration)
        {
            this.socket = socket;
            this.configuration = configuration;

            // full close.
            LingerOption lo = new LingerOption(true, 1);
            // Linger on with a one-second timeout makes Close block for up to a second while
            // unsent data drains, instead of returning at once.
            socket.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.Linger,lo);
        }

        private string generateHtml()
        {
            // read the html file that in Resources

            // parse it and replace all the replaceable tags
            string content = Resources.HtmlTemplate;
            // A null or empty override falls back to the built-in default stylesheet URL.
            string cssUrl = (string.IsNullOrEmpty(configuration.HtmlResultsSettings.OverrideCssUrl)) ? DEFAULT_CSS_URL : configuration.HtmlResultsSettings.OverrideCssUrl;
            content = content.Replace("{OVERRIDE_CSS_URL}", cssUrl);

            StringBuilder sb = new StringBuilder();
            ArrayList streamServers = configuration.StreamSettings.streamServers;
            int passedCount = 0;
            int unknownCount = 0;
            int failedCount = 0;
            // Walks servers, then their channels, then each channel's protocols, so rows appear in
            // configuration order; disabled protocols get no row and are not counted.
            for (int i = 0; i < streamServers.Count; i++)
            {
                StreamServer streamServer = (StreamServer)streamServers[i];
                ArrayList channels = streamServer.ChannelList;

                for (int j = 0; j < channels.Count; j++)
                {
                    Channel channel = (Channel)channels[j];
                    ArrayList protocols = channel.Protocols;

                    for (int k = 0; k < protocols.Count; k++)
                    {

                        Protocol protocol = (Protocol)protocols[k];

                        if (protocol.ProtocolEnabled)
                        {
                            // A status that matches none of the five known values keeps this
                            // passed class but adds to no counter, so the three totals can sum to
                            // less than the number of rows.
                            string statusClass = "status_passed";

                            // TESTING is counted as unknown along with N/A, while RETEST is
                            // counted as failed along with ERR.
                            if (protocol.Status.Equals(Constants.STATUS_OK))
                            {
                                 statusClass = "status_passed";
                                 passedCount++;
                            }
                            else if (protocol.Status.Equals(Constants.STATUS_NA))
                            { 
                                 statusClass = "status_na";
                                 unknownCount++;
                            }
                            else if (protocol.Status.Equals(Constants.STATUS_ERR))
                            { 
                                 statusClass = "status_failed";
                                 failedCount++;
                            }
                            else if (protocol.Status.Equals(Constants.STATUS_TESTING))
                            { 
                                 statusClass = "status_testing";
                                 unknownCount++;
                            }
                            else if (protocol.Status.Equals(Constants.STATUS_RETEST))
                            { 
                                 statusClass = "status_retest";
                                 failedCount++;
                            }

                            // build an row record...
                            sb.Append("<tr class=\"" + statusClass + "\">");
                            // Names and the URL are HTML-encoded before insertion; the status
                            // class and the timestamp go in as they are.
                            sb.Append("<td id=\"name\">" + HttpUtility.HtmlEncode(channel.ChannelName) + "</td>");
                            sb.Append("<td id=\"server\">" + HttpUtility.HtmlEncode(streamServer.ServerName) + "</td>");
                            sb.Append("<td id=\"url\">" + HttpUtility.HtmlEncode(protocol.getFullUrl()) + "</td>");
                            // A year of 1 means LastChecked still holds default(DateTime), so a
                            // protocol that was never checked gets an empty cell.
                            sb.Append("<td id=\"lastchecked\">" + ((protocol.LastChecked.Year == 1) ? "" : protocol.LastChecked.ToString()) + "</td>");
                            sb.Append("</tr>");
                            sb.Append("\n");
                        }
                    }
                }
            }

            
            // Placeholders are replaced after the loop so the totals cover every row; a
            // placeholder missing from the template is simply not filled.
            content = content.Replace("{TABLE_ROWS}", sb.ToString());
            content = content.Replace("{PASSED}", Convert.ToString(passedCount));
            content = content.Replace("{FAILED}", Convert.ToString(failedCount));
            content = content.Replace("{UNKNOWN}", Convert.ToString(unknownCount));
            return content;
        }

        public void Run()
        {

            // build HTML View
            string htmlContents = generateHtml();
            string httpResponse = "";

            httpResponse += "HTTP/1.1 200 OK" + "\r\n";
            httpResponse += "Server: AllaRio" + "\r\n";
            httpResponse += "Content-Type: text/html" + "\r\n";
            // Content-Length is the UTF-8 byte count of the body alone, the same encoding used for
            // the whole response below, so non-ASCII names are counted in bytes and not in
            // characters.
            httpResponse += "Content-Length: " + Encoding.UTF8.GetByteCount(htmlContents) + "\r\n\r\n";
            httpResponse += htmlContents;
                
            byte[] byteData = Encoding.UTF8.GetBytes(httpResponse);

            int sending = 0;
            // At most 1024 bytes go out per Send call; for example, a 2500-byte response is sent
            // as 1024, 1024 and 452.
            int chunk = 1024;

            try
            {
                //send response back
                while (socket.Connected && byteData.Length > sending)
                {
                    int sendNow = (byteData.Length > sending + chunk) ? chunk : (byteData.Length - sending);
                    // The offset advances by the count that Send returns rather than by sendNow,
                    // so a partial send continues from the right place.
                    sending += socket.Send(byteData, sending, sendNow, SocketFlags.None);

                }
                LogService.logError("Successfully sent bytes of length via HTTP: " + sending);
            }
            catch (Exception ex)
            {
                LogService.logError("Error sending response back to the client.", ex);
            }
            finally
            {
                // close connection
                try
                {
                    // The socket is closed whether or not sending succeeded; a failure while
                    // closing is only logged at debug level.
                    if (socket != null)
                    {
                        socket.Close();
                        socket = null;
                    }
                }
                catch (Exception ex1)
                {
                    LogService.logDebug("Exception while trying to close socket. " + ex1.Message);
                }
            }
        }
    }
}
