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
            set
            {
                serverName = value;
            }
        }

        public string ChannelName
        {
            get
            {
                return channelName;
            }
            set
            {
                channelName = value;
            }
        }

        public string Protocol
        {
            get
            {
                return protocol;
            }
            set
            {
                protocol = value;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        #endregion

        #region Constructors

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
