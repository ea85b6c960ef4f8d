/*
 * Represents one streaming server read from an XML node list, together with the channels under it.
 * The constructor reads the known elements and builds a Channel from each child of the channels
 * element. It also sets each channel's Owner to this server, so a channel found by name leads back
 * to its server's address. toXml writes the same elements back in a fixed order.
 */
using System;
using System.Collections;
using System.Xml;
using StreamGuard1.constants;

namespace StreamGuard1.model.configuration
{
    /// <summary>
    /// A streaming server and the channels it serves.
    /// </summary>
    public class StreamServer : Base
    {
        /// <summary>
        /// There is no defaults constructor, so a name, description or address missing from the XML
        /// stays null.
        /// </summary>
        private string serverName;
        private string serverDescription;
        private string serverFqdn;
        private ArrayList channelList;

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

        public string ServerDescription
        {
            get
            {
                return serverDescription;
            }
            set
            {
                serverDescription = value;
            }
        }

        public string ServerFqdn
        {
            get
            {
                return serverFqdn;
            }
            set
            {
                serverFqdn = value;
            }
        }

        public ArrayList ChannelList
        {
            get
            {
                return channelList;
            }
            set
            {
                channelList = value;
            }
        }

        #endregion

        #region Constructors

        public StreamServer(XmlNodeList nodeList)
        {
            // Created before the loop, so a server without a channels element still has an empty
            // list.
            channelList = new ArrayList();

            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                switch (node.Name)
                {
                    case XmlConstants.SERVER_NAME:
                        this.serverName = node.InnerText;
                        break;

                    case XmlConstants.SERVER_DESCRIPTION:
                        this.serverDescription = node.InnerText;
                        break;

                    case XmlConstants.SERVER_FQDN:
                        this.serverFqdn = node.InnerText;
                        break;

                    case XmlConstants.CHANNELS:
                        for (int j = 0; j < node.ChildNodes.Count; j++)
                        {
                            // Each channel is built from the children of its own element; that
                            // element's name is not checked.
                            Channel channel = new Channel(node.ChildNodes[j].ChildNodes);
                            // Owner links back to the very server object in the list.
                            channel.Owner = this;
                            channelList.Add(channel);
                        }
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Channels are written in list order, each by its own toXml; fields that are null are
        /// passed to createLeafNode unchanged.
        /// </summary>
        public XmlNode toXml(XmlDocument xmlDocument)
        {
            XmlNode streamServerNode = xmlDocument.CreateElement(XmlConstants.STREAM_SERVER);
            streamServerNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SERVER_NAME, serverName));
            streamServerNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SERVER_DESCRIPTION, serverDescription));
            streamServerNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SERVER_FQDN, serverFqdn));
            XmlNode channelsNode = xmlDocument.CreateElement(XmlConstants.CHANNELS);
            streamServerNode.AppendChild(channelsNode);
            for (int i = 0; i < channelList.Count; i++)
            {
                channelsNode.AppendChild(((Channel)channelList[i]).toXml(xmlDocument));
            }
            return streamServerNode;
        }
    }
}
