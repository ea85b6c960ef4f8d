/*
 * Describes one way of reaching a channel, identified by protocol scheme, with its enabled flag
 * and its latest check result. StreamSettings updates Status, PreviousState and LastChecked as
 * checks report in. HtmlResultsWorker reads those values, together with getFullUrl, to build the
 * results page.
 */
using System;
using System.Xml;

namespace StreamGuard1.model.configuration
{
    public class Protocol : Base
    {

        private string protocolType;
        private bool protocolEnabled;
        private DateTime lastChecked;
        private string status;
        private Channel owner;
        private string previousState;

        #region Accessors

        public string ProtocolType
        {
            get
            {
                return protocolType;
            }
            set
            {
                protocolType = value;
            }
        }

        public bool ProtocolEnabled
        {
            get
            {
                return protocolEnabled;
            }
            set
            {
                protocolEnabled = value;
            }
        }

        public DateTime LastChecked
        {
            get
            {
                return lastChecked;
            }
            set
            {
                lastChecked = value;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public Channel Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        public string PreviousState
        {
            get
            {
                return previousState;
            }
            set
            {
                previousState = value;
            }
        }
        #endregion

        #region Constructors

        public Protocol(string protocolType, bool protocolEnabled)
        {
            // A new protocol starts as N/A with a previous state of OK, and LastChecked stays
            // default(DateTime) until a check is reported.
            status = "N/A";
            previousState = "OK";
          
            this.protocolType = protocolType;
            this.protocolEnabled = protocolEnabled;
        }

        public XmlNode toXmlDocument(XmlDocument xmlDocument)
        {
            // The element is named after the protocol type, so type rtsp, when enabled, gives an
            // element named rtsp with text Y; the type must be a valid XML name or CreateElement
            // throws.
            return createLeafNode(xmlDocument, this.protocolType, this.protocolEnabled);
        }

        public string getFullUrl()
        {
            return protocolType + "://" + Owner.Owner.ServerFqdn + Owner.ChannelUri;
        }


        #endregion


    }
}
