/*
 * Runs single monitoring rounds of MonitorService against local listeners that act as stream
 * servers and a mail server. It then checks the statuses recorded on the configuration, the
 * incident log and the alert mails. Each test builds its configuration from the shipped one and
 * points servers at loopback ports, so a stream passes or fails depending on whether something is
 * listening when runRound is called. The alert test keeps one MonitorService across rounds because
 * the down and recovery alerts depend on what earlier rounds saw.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using log4net;
using log4net.Appender;
using log4net.Config;
using StreamGuard1.model.configuration;
using StreamGuard1.service;
using Xunit;

namespace StreamGuard1.Tests
{
    public class MonitorServiceTests
    {
        internal static int freePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped before returning
            // so the caller can bind that port itself.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // the shipped configuration with News' mms stream alone, on 127.0.0.1:port, tested without delay
        private static Configuration newsMmsOn(int port)
        {
            Configuration configuration = ConfigurationTests.shipped();
            configuration.GeneralSettings.TestDuration = 0;
            configuration.StreamSettings.getServer("Local").ServerFqdn = "127.0.0.1:" + port;
            configuration.StreamSettings.deleteChannel("Sports");
            configuration.StreamSettings.getChannel("News").getProtocol("http").ProtocolEnabled = false;
            return configuration;
        }

        [Fact]
        public void ARoundRecordsOkAndErrAndLogsTheIncident()
        {
            // Loads the log4net settings from the program's config file so the incident logger and
            // its IncidentFile appender exist for the check at the end.
            XmlConfigurator.Configure(new FileInfo(Path.Combine(ConfigurationTests.directory, "StreamGuard1.exe.config")));
            Configuration configuration = ConfigurationTests.shipped();
            configuration.GeneralSettings.TestDuration = 1;
            // Alerts are off so this round tries no mail.
            configuration.AlertSettings.AlertEnabled = false;
            int port = freePort();
            StreamServer local = configuration.StreamSettings.getServer("Local");
            local.ServerFqdn = "127.0.0.1:" + port;
            // Sports moves to a server whose port has nothing on it
            StreamServer down = new StreamServer(local.toXml(new XmlDocument()).ChildNodes);
            configuration.StreamSettings.deleteChannel("Sports");
            down.ChannelList.RemoveAt(0);
            down.ServerName = "Down";
            down.ServerFqdn = "127.0.0.1:" + freePort();
            configuration.StreamSettings.streamServers.Add(down);
            // From here getChannel finds Sports on Down, whose port has no listener.
            Channel sports = configuration.StreamSettings.getChannel("Sports");

            // The listener answers every request on Local's port with an empty response; the loop
            // ends when Close stops the listener and GetContext throws.
            HttpListener stream = new HttpListener();
            stream.Prefixes.Add("http://127.0.0.1:" + port + "/");
            stream.Start();
            new Thread(() =>
            {
                while (stream.IsListening)
                {
                    try { stream.GetContext().Response.Close(); } catch (Exception) { }
                }
            }) { IsBackground = true }.Start();
            try
            {
                new MonitorService(configuration).runRound();
            }
            finally
            {
                // Closing in finally frees the port even if the round throws.
                stream.Close();
            }

            Channel news = configuration.StreamSettings.getChannel("News");
            Assert.Equal("OK", news.getProtocol("mms").Status);
            Assert.Equal("OK", news.getProtocol("http").Status);
            Assert.Equal("ERR", sports.getProtocol("http").Status);
            Assert.Equal(DateTime.Today, sports.getProtocol("http").LastChecked.Date);
            Assert.Equal("N/A", news.getProtocol("rtspt").Status);
            // the incident logger writes to a file of its own, where the program's config file puts it
            IAppender[] appenders = LogManager.GetLogger("StreamExceptionIncidentToFile").Logger.Repository.GetAppenders();
            // The file path is read from the appender, so the test follows whatever the config
            // file sets.
            string incidents = ((FileAppender)Array.Find(appenders, appender => appender.Name == "IncidentFile")).File;
            // FileShare.ReadWrite lets the file be read while log4net still holds it open for
            // writing.
            using (StreamReader reader = new StreamReader(new FileStream(incidents, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                Assert.Contains("(" + sports.getProtocol("http").getFullUrl() + ").  Server: Down. Channel: Sports", reader.ReadToEnd());
            }
        }

        [Fact]
        public void AlertsGoToEnabledContactsOnDownAndRecovery()
        {
            int port = freePort();
            Configuration configuration = newsMmsOn(port);
            // The contact gets only an address, and the check below expects no mail for it, so a
            // Contact left at its defaults is not alerted.
            Contact disabled = new Contact();
            disabled.ContactEmailAddress = "disabled@localhost";
            configuration.AlertSettings.ContactList.Add(disabled);
            MonitorService monitor = new MonitorService(configuration);
            // Created unstarted: starting and stopping it between rounds switches the News mms
            // stream between up and down.
            TcpListener stream = new TcpListener(IPAddress.Loopback, port);

            // no SMTP server yet: these alerts fail, and the failed down alert does not hold back the next one
            monitor.runRound();
            stream.Start();
            monitor.runRound();
            stream.Stop();

            string maildir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The Python aiosmtpd process listens on port 25 and stores each received mail as a
            // file under maildir/new.
            Process smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m aiosmtpd -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox " + maildir) { UseShellExecute = false });
            try
            {
                // Waits up to ten seconds (100 × 100 ms) for the mailbox directory to appear, then
                // half a second more for the server to accept connections.
                for (int i = 0; !Directory.Exists(Path.Combine(maildir, "new")) && i < 100; i++)
                {
                    Thread.Sleep(100);
                }
                Thread.Sleep(500);
                Func<string[]> mails = () => Array.ConvertAll(Directory.GetFiles(Path.Combine(maildir, "new")), File.ReadAllText);

                // With the stream down and SMTP running, exactly one mail is expected, sent only
                // to the enabled contact.
                monitor.runRound();
                string mail = Assert.Single(mails());
                Assert.Contains("Subject: Stream down: News on Local", mail);
                Assert.Contains("To: operator@localhost", mail);
                Assert.DoesNotContain("disabled@localhost", mail);

                stream.Start();
                monitor.runRound();
                Assert.Contains(mails(), m => m.Contains("Subject: [RECOVERED] - Stream down: News on Local"));

                // down again within minimumIntervalNotification
                stream.Stop();
                // A second outage inside the interval sends nothing, so the count stays at two:
                // one down mail and one recovery mail.
                monitor.runRound();
                Assert.Equal(2, mails().Length);

                // With alerts disabled, a recovery round sends no further mail.
                configuration.AlertSettings.AlertEnabled = false;
                stream.Start();
                monitor.runRound();
                stream.Stop();
                Assert.Equal(2, mails().Length);
            }
            finally
            {
                // Kill runs in finally so the SMTP process does not keep port 25 after the test.
                smtp.Kill();
                smtp.WaitForExit();
            }
        }

        [Fact]
        public void SmtpAuthStartsTlsBeforeSendingTheCredentials()
        {
            Configuration configuration = newsMmsOn(freePort());
            configuration.AlertSettings.SmtpUsername = "operator";
            configuration.AlertSettings.SmtpPassword = "secret";
            // The scripted server greets the client, answers EHLO by offering STARTTLS and AUTH,
            // records the next command and refuses TLS.
            TcpListener smtp = new TcpListener(IPAddress.Loopback, 25);
            smtp.Start();
            string command = null;
            Thread server = new Thread(() =>
            {
                using (TcpClient client = smtp.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream());
                    StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                    writer.Write("220 localhost\r\n");
                    reader.ReadLine();
                    writer.Write("250-localhost\r\n250-STARTTLS\r\n250 AUTH LOGIN PLAIN\r\n");
                    // This is the client's first command after EHLO; AUTH here would send the
                    // credentials over the plain connection.
                    command = reader.ReadLine();
                    writer.Write("454 TLS not available\r\n");
                }
            });
            server.Start();
            try
            {
                new MonitorService(configuration).runRound();
            }
            finally
            {
                // The timeout lets the test finish even if the client never connects; Stop then
                // ends the blocked accept.
                server.Join(5000);
                smtp.Stop();
            }

            Assert.Equal("STARTTLS", command);
        }
    }
}
