/*
 * Checks the configuration save and load cycle, the stream settings lookups and deletes, and the
 * queue order, starting from the configuration.xml beside the test assembly. Each test that loads
 * the shipped file works on its own temporary copy, so the shipped file is never changed and tests
 * share no files. The first test also checks that a port above the 16-bit signed range survives,
 * and that an empty root element yields the defaults.
 */
using System;
using System.IO;
using StreamGuard1.model;
using StreamGuard1.model.configuration;
using Xunit;

namespace StreamGuard1.Tests
{
    public class ConfigurationTests
    {
        // the tests run in the test host's own AppDomain, so the program's files are found beside this assembly
        internal static readonly string directory = Path.GetDirectoryName(typeof(ConfigurationTests).Assembly.Location);

        // a copy of the shipped configuration file, so that a test may save it
        private static string shippedFile()
        {
            // GetTempFileName creates an empty file, so the copy must be allowed to overwrite it.
            string file = Path.GetTempFileName();
            File.Copy(Path.Combine(directory, "configuration.xml"), file, true);
            return file;
        }

        internal static Configuration shipped()
        {
            return new Configuration(shippedFile());
        }

        [Fact]
        public void ConfigurationSavesAndLoadsAgainWithEverySection()
        {
            string file = shippedFile();
            // The first save rewrites the shipped file in the saved layout, which may differ from
            // its hand-written form. Only the second save is compared with it.
            new Configuration(file).save();
            string saved = File.ReadAllText(file);
            Configuration configuration = new Configuration(file);
            configuration.save();

            // Equal text shows that loading a saved file and saving it again changes nothing.
            Assert.Equal(saved, File.ReadAllText(file));
            Assert.True(configuration.GeneralSettings.MuteOnStartup);
            Assert.Equal(30, configuration.GeneralSettings.TestDuration);
            Channel news = configuration.StreamSettings.getChannel("News");
            Assert.Equal("localhost:8000", news.Owner.ServerFqdn);
            Assert.True(news.isProtocolEnabled("mms"));
            Assert.False(news.isProtocolEnabled("rtspt"));
            Assert.Equal("operator@localhost", ((Contact)configuration.AlertSettings.ContactList[0]).ContactEmailAddress);
            Assert.Equal(15, configuration.AlertSettings.MinimumIntervalNotification);
            Assert.Equal("127.0.0.1", configuration.NetworkCheckSettings.HostList[0]);
            Assert.Equal(8080, configuration.HtmlResultsSettings.HttpServerPort);

            // a port above 32767 loads again
            configuration.HtmlResultsSettings.HttpServerPort = 40000;
            configuration.save();
            Assert.Equal(40000, new Configuration(file).HtmlResultsSettings.HttpServerPort);

            // a section missing from the file keeps its defaults
            File.WriteAllText(file, "<application/>");
            configuration = new Configuration(file);
            // 4 and the empty server list come from the section constructors without arguments,
            // which Configuration runs before reading the file.
            Assert.Equal(4, configuration.GeneralSettings.NumberOfMediaPlayers);
            Assert.Empty(configuration.StreamSettings.streamServers);
            Assert.False(configuration.AlertSettings.AlertEnabled);
        }

        [Fact]
        public void StreamSettingsFindRefuseDuplicatesAndDelete()
        {
            StreamSettings streamSettings = shipped().StreamSettings;

            // Names are found case-insensitively, as LOCAL and sports match the stored Local and
            // Sports.
            Assert.Equal(new[] { "Local" }, streamSettings.getServerNames());
            Assert.True(streamSettings.isServerNameExists("LOCAL"));
            Assert.False(streamSettings.isServerNameExists("Remote"));
            Assert.True(streamSettings.isChannelNameExists("sports"));
            Assert.Same(streamSettings.getServer("local"), streamSettings.getChannel("Sports").Owner);
            Assert.Equal("http://localhost:8000/sports", streamSettings.getChannel("Sports").getProtocol("http").getFullUrl());

            // After News is deleted one channel remains. Deleting the server then removes its
            // channels as well.
            streamSettings.deleteChannel("News");
            Assert.Null(streamSettings.getChannel("News"));
            Assert.Single(streamSettings.getAllChannels());
            streamSettings.deleteServer("Local");
            Assert.Empty(streamSettings.getAllChannels());
        }

        [Fact]
        public void QueueKeepsOrderWithoutDuplicates()
        {
            // Trace: b, then a on top gives a b, then c at the bottom gives a b c. Adding c on top
            // or a at the bottom changes nothing, since both are already present. d and e are
            // appended, then e is removed, leaving a b c d. Each getFirstItem removes the item it
            // returns.
            Queue queue = new Queue();
            queue.addToBottom("b");
            queue.addToTop("a");
            queue.addToBottom("c");
            queue.addToTop("c");
            queue.addToBottom("a");
            queue.addList(new System.Collections.ArrayList { "d", "e" });
            queue.remove("e");

            Assert.Equal(4, queue.getCount());
            Assert.Equal("a", queue.getFirstItem());
            Assert.Equal("b", queue.getFirstItem());
            Assert.Equal("c", queue.getFirstItem());
            Assert.Equal(1, queue.getCount());
        }
    }
}
