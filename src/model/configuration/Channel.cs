/*
 * Holds one channel of a stream server: its name, URI and list of Protocol objects. The XML
 * constructor fills these from a channel element's children, toXml writes them back, and the
 * lookup methods search the protocol list by type.
 */
using System;
using System.Collections;
using System.Xml;
using StreamGuard1.constants;

namespace StreamGuard1.model.configuration
{
	/// <summary>
		/// Summary description for Channel.
		/// </summary>
		public class Channel : Base
		{
			private String channelName;
			private String channelUri;
			private ArrayList protocols;
			private StreamServer owner;

			public Channel()
			{
				this.protocols = new ArrayList();
			}

			/// <summary>
			/// Element names not listed are ignored, and only the protocols element creates the
			/// list, so input without one leaves Protocols null.
			/// </summary>
			public Channel(XmlNodeList xmlNodeList)
			{
				for(int i=0; i<xmlNodeList.Count; i++)
				{
					XmlNode node = xmlNodeList[i];
					switch(node.Name)
					{
						case XmlConstants.CHANNEL_NAME:
							this.channelName = node.InnerText;
							break;
						case XmlConstants.CHANNEL_URI:
							this.channelUri = node.InnerText;
							break;
						case XmlConstants.PROTOCOLS:
							this.protocols = new ArrayList();
							for(int j=0; j<node.ChildNodes.Count; j++)
							{
								// The child's element name is the type and its text sets the flag;
								// for example <rtspt>Y</rtspt> gives type "rtspt", enabled, while
								// any other text gives disabled.
								Protocol p = new Protocol(node.ChildNodes[j].Name, node.ChildNodes[j].InnerText.Equals(XmlConstants.YES));
								// Back reference so a protocol can reach its channel.
								p.Owner = this;
								this.protocols.Add(p);
							}
							break;
					}
				}
			}
	
			public XmlNode toXml(XmlDocument xmlDocument)
			{
				// Children are written in a fixed order: name, URI, then protocols.
				XmlNode channelNode = xmlDocument.CreateElement(XmlConstants.CHANNEL);
				channelNode.AppendChild(this.createLeafNode(xmlDocument, XmlConstants.CHANNEL_NAME, this.channelName));
				channelNode.AppendChild(this.createLeafNode(xmlDocument, XmlConstants.CHANNEL_URI, this.channelUri));
				XmlNode protocolsNode = xmlDocument.CreateElement(XmlConstants.PROTOCOLS);
				channelNode.AppendChild(protocolsNode);
				for(int i=0;i<this.protocols.Count;i++)
				{
					Protocol protocol = (Protocol)this.protocols[i];
					// Each Protocol builds its own element, added in list order.
					protocolsNode.AppendChild(protocol.toXmlDocument(xmlDocument));
				}
				return channelNode;
			}

			/**
			 * 
			 * Getter/setter(s).
			 */
			public String ChannelName
			{
				get
				{
					return channelName;
				}

				set
				{
					this.channelName = value;
				}
			}

			public String ChannelUri
			{
				get
				{
					return channelUri;
				}

				set
				{
					this.channelUri = value;
				}
			}

			public ArrayList Protocols
			{
				get
				{
					return protocols;
				}

				set
				{
					this.protocols = value;
				}
			}

			public StreamServer Owner
			{
				get
				{
					return owner;
				}

				set
				{
					this.owner = value;
				}
			}

			/// <summary>
			/// The first protocol with an equal type decides, compared case-sensitively; a type not
			/// in the list counts as disabled.
			/// </summary>
			public bool isProtocolEnabled(String protocolType)
			{
				for(int i=0; i<this.protocols.Count; i++)
				{
					Protocol p = (Protocol)this.protocols[i];
					if(p.ProtocolType.Equals(protocolType))
					{
						return p.ProtocolEnabled;
					}
				}
				return false;
			}

			public Protocol getProtocol(String protocolType)
			{
				for(int i=0; i<this.protocols.Count; i++)
				{
					Protocol p = (Protocol)this.protocols[i];
					if(p.ProtocolType.Equals(protocolType))
					{
						return p;
					}
				}
				// Null tells the caller the channel has no protocol of that type.
				return null;
			}
		}
}
