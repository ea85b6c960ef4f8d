/*
 * Holds the values of one stream test. They are set once by the constructor and are read-only
 * afterwards. MonitorService builds one for each enabled protocol and passes them through its
 * queue to the players.
 */
using System;

namespace StreamGuard1.model
{
    /// <summary>
    /// One stream to test: a protocol of a channel on a server, with the URL to play.
    /// </summary>
    public class JobItem
    {
        private string serverName;
        private string channelName;
        private string protocol;
        private string url;

        #region Accessors

        public string ServerName
        {
            get
            {
                return serverName;
            }
        }

        public string ChannelName
        {
            get
            {
                return channelName;
            }
        }

        public string Protocol
        {
            get
            {
                return protocol;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// No argument is checked; nulls are stored as given.
        /// </summary>
        public JobItem(string serverName, string channelName, string protocol, string url)
        {
            this.serverName = serverName;
            this.channelName = channelName;
            this.protocol = protocol;
            this.url = url;
        }

        #endregion
    }
}
