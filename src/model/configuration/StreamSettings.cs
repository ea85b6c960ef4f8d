/*
 * Holds the configured stream servers, answers lookups across them and their channels, and records
 * per-protocol check results. The XML constructor builds one StreamServer per streamServer
 * element, and toXml writes them back in list order. The other methods either search the list by
 * server name or flatten every server's channels through getAllChannels. The status methods find a
 * protocol by the job item's channel name and protocol, then set or read its Status, PreviousState
 * and LastChecked, which HtmlResultsWorker later renders. Name matching differs by method: the two
 * exists checks and getServer ignore case, while deleteServer, deleteChannel and getChannel match
 * exactly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace StreamGuard1.model.configuration
{
    public class StreamSettings : Base
    {

        /// <summary>
        /// This field is public and is read directly by other classes such as HtmlResultsWorker,
        /// while the StreamServers property that wraps it is private.
        /// </summary>
        public ArrayList streamServers;

        #region Accessors

        private ArrayList StreamServers
        {
            get
            {
                return streamServers;
            }
            set
            {
                streamServers = value;
            }
        }

        #endregion

        #region Constructors

        public StreamSettings()
        {
            streamServers = new System.Collections.ArrayList();
        }

        public StreamSettings(XmlNodeList xmlNodeList)
        {

            streamServers = new System.Collections.ArrayList();

            //iterate through all the xml elements
            for (int i = 0; i < xmlNodeList.Count; i++)
            {
                XmlNode node = xmlNodeList[i];
                // Any element not named streamServer is skipped, and servers keep their document
                // order.
                switch (node.Name)
                {
                    case "streamServer":
                        StreamServer streamServer = new StreamServer(node.ChildNodes);
                        streamServers.Add(streamServer);
                        break;
                    default:
                        break;
                }
            }
        }

        public XmlNode toXml(XmlDocument xmlDocument)
        {
            XmlNode streamSettingNode = xmlDocument.CreateElement("streamSettings");

            for (int i = 0; i < streamServers.Count; i++)
            {
                StreamServer streamServer = (StreamServer)streamServers[i];
                streamSettingNode.AppendChild(streamServer.toXml(xmlDocument));
            }
            return streamSettingNode;
        }

        #endregion

   
        public string[] getServerNames()
        {
            // Names come back in list order, one per server, with duplicates included.
            string[] streamServerNames = new string[streamServers.Count];

            for (int i = 0; i < streamServers.Count; i++)
            {
                StreamServer streamServer = (StreamServer)streamServers[i];
                streamServerNames[i] = streamServer.ServerName;
            }
            return streamServerNames;

        }

        public bool isServerNameExists(string newServerName)
        {
            bool duplicateFound = false;
            int i = 0;
            // Both sides are lower-cased, so Main and MAIN clash, and a null name throws on
            // ToLower; the loop stops at the first match.
            newServerName = newServerName.ToLower();
            while (!duplicateFound && i < streamServers.Count)
            {
                
                string currentServerName = ((StreamServer)streamServers[i]).ServerName.ToLower();
                if (newServerName.Equals(currentServerName))
                {
                    duplicateFound = true;
                }
                i++;
            }
            return duplicateFound;
        }


        public bool isChannelNameExists(string newChannelName)
        {
            bool duplicateFound = false;
            int i = 0;
            newChannelName = newChannelName.ToLower();
            // Channel names are checked across every server, so a name counts as taken even when
            // it is used under a different server.
            ArrayList channels = getAllChannels();

            while (!duplicateFound && i < channels.Count)
            {
                Channel c = (Channel) channels[i];
                string currentChannelName = c.ChannelName.ToLower();
                if (newChannelName.Equals(currentChannelName))
                {
                    duplicateFound = true;
                }
                i++;
            }
            return duplicateFound;
        }

        public StreamServer getServer(string serverName)
        {
            for (int i = 0; i < streamServers.Count; i++)
            {
                StreamServer streamServer = (StreamServer)streamServers[i];

                // Returns the first server that matches ignoring case, or null when none does.
                if (serverName.ToLower().Equals(streamServer.ServerName.ToLower()))
                {
                    return streamServer;
                }
            }
            return null;
        }

        public void deleteServer(string serverName)
        {
            bool deleted = false;

            // Only the first server whose name matches exactly, case-sensitive, is removed.
            for (int i = 0; !deleted && i < streamServers.Count; i++)
            {
                string currentName = ((StreamServer)streamServers[i]).ServerName;
                if (serverName.Equals(currentName))
                {
                    streamServers.RemoveAt(i);
                    deleted = true;
                }
            }
        }

        public void deleteChannel(string channelName)
        {
            bool deleted = false;

            // Searches every server and removes channels whose name matches exactly,
            // case-sensitive.
            for (int j = 0; !deleted && j < streamServers.Count; j++)
            {
                StreamServer streamServer = (StreamServer)streamServers[j];

                for (int i = 0; !deleted && i < streamServer.ChannelList.Count; i++)
                {
                    Channel channel = (Channel)streamServer.ChannelList[i];
                    if (channel.ChannelName.Equals(channelName))
                    {
                        streamServer.ChannelList.RemoveAt(i);
                    }
                }
            }
        }


        public ArrayList getAllChannels()
        {
            // Builds a new list holding every server's channel objects, server by server. Removing
            // items from it leaves the servers unchanged, but changes made to the channel objects
            // show through.
            ArrayList channels = new ArrayList();
            for (int i = 0; i < streamServers.Count; i++)
            {
                StreamServer streamServer = (StreamServer)streamServers[i];
                channels.AddRange(streamServer.ChannelList);
            }
            return channels;
        }

        public Channel getChannel(string name)
        {
            ArrayList channels = getAllChannels();

            for (int i = 0; i < channels.Count; i++)
            {
                Channel channel = (Channel)channels[i];
                // Case-sensitive; returns the first match across servers in order, or null if no
                // channel has this name.
                if (channel.ChannelName.Equals(name))
                {
                    return channel;
                }
            }
            return null;
        }

        /// <summary>
        /// Throws NullReferenceException when the job item's channel name is not found, because
        /// getChannel then returns null.
        /// </summary>
        public void reportStatus(JobItem jobItem, WMPLib.WMPPlayState playState)
        {

            //there should only be one protocol...
            Protocol protocol = getChannel(jobItem.ChannelName).getProtocol(jobItem.Protocol);

            // always update time regardless
            protocol.LastChecked = DateTime.Now;
            
            // Any play state other than playing, such as buffering or stopped, counts as a
            // failure, and Status and PreviousState always move together here.
            if (playState != WMPLib.WMPPlayState.wmppsPlaying)
            {
                protocol.Status = "ERR";
                protocol.PreviousState = "ERR";
            }
            else 
            {
                protocol.Status = "OK";
                protocol.PreviousState = "OK";
            }
            
        }

        public string getStatus(JobItem jobItem)
        {
            //there should only be one protocol...
            Protocol protocol = getChannel(jobItem.ChannelName).getProtocol(jobItem.Protocol);
            return protocol.Status;
        }

        public string getPreviousState(JobItem jobItem)
        {
            //there should only be one protocol...
            Protocol protocol = getChannel(jobItem.ChannelName).getProtocol(jobItem.Protocol);
            return protocol.PreviousState;
        }

        /// <summary>
        /// Unlike the play-state overload, this sets only Status and leaves PreviousState and
        /// LastChecked as they were, so a value such as TESTING does not overwrite the last
        /// definite state.
        /// </summary>
        public void reportStatus(JobItem jobItem, string status)
        {
            //there should only be one protocol...
            Protocol protocol = getChannel(jobItem.ChannelName).getProtocol(jobItem.Protocol);

            protocol.Status = status;           
        }

    }
}
