/*
 * Holds the network check settings: an on/off flag, a ping interval, a minimum health score and a
 * list of host strings. One constructor supplies defaults, the other reads them from a section's
 * child elements, and toXml writes them back in a fixed order.
 */
using System;
using System.Xml;
using System.Collections;
using StreamGuard1.constants;

namespace StreamGuard1.model.configuration
{
	/// <summary>
	/// Summary description for NetworkCheckSettings.
	/// </summary>
	public class NetworkCheckSettings : Base
	{
		private bool networkCheckEnabled;
		private int pingInterval;
		private int minimumHealthScore;
		private System.Collections.ArrayList hostList;

		public NetworkCheckSettings()
		{
			// These defaults apply only here; the XML constructor leaves any missing element at
			// false, zero or null.
			this.networkCheckEnabled = false;
			this.pingInterval = 15;
			this.minimumHealthScore = 100;
			this.hostList = new System.Collections.ArrayList();
		}

		public NetworkCheckSettings(XmlNodeList nodeList)
		{
			for(int i=0;i<nodeList.Count;i++)
			{
				XmlNode node = nodeList.Item(i);
				switch(node.Name)
				{
					case XmlConstants.NETWORK_CHECK_ENABLED:
						// Reset first so any text other than exactly "Y" leaves the check off.
						this.networkCheckEnabled = false;
						if(node.InnerText.Equals(XmlConstants.YES))
						{
							this.networkCheckEnabled = true;
						}
						break;
					case XmlConstants.PING_INTERVAL:
						// Convert.ToInt16 parses into a short, so text outside -32768 to 32767
						// throws OverflowException and non-numeric text throws FormatException.
						this.PingInterval = Convert.ToInt16(node.InnerText);
						break;
					case XmlConstants.MINIMUM_HEALTH_SCORE:
						this.MinimumHealthScore = Convert.ToInt16(node.InnerText);
						break;
					case XmlConstants.HOSTS:
						// Each child's text becomes one host; the child's element name is not
						// checked.
						this.hostList = new System.Collections.ArrayList();
						XmlNodeList xmlNodeList = node.ChildNodes;
						for(int j=0;j<xmlNodeList.Count;j++)
						{
							XmlNode xmlNode = xmlNodeList[j];
							this.hostList.Add(xmlNode.InnerText);
						}
						break;
				}
			}
		}

		public XmlNode toXml(XmlDocument xmlDocument)
		{
			XmlNode networkCheckSettingsNode = xmlDocument.CreateElement(XmlConstants.NETWORK_CHECK_SETTINGS);
			// Order here is enabled flag, interval, score, then the hosts element.
			networkCheckSettingsNode.AppendChild(this.createLeafNode(xmlDocument, XmlConstants.NETWORK_CHECK_ENABLED, networkCheckEnabled));
			networkCheckSettingsNode.AppendChild(this.createLeafNode(xmlDocument, XmlConstants.PING_INTERVAL, this.pingInterval));
			networkCheckSettingsNode.AppendChild(this.createLeafNode(xmlDocument, XmlConstants.MINIMUM_HEALTH_SCORE, this.minimumHealthScore));
			XmlNode hostsNode = xmlDocument.CreateElement(XmlConstants.HOSTS);
			networkCheckSettingsNode.AppendChild(hostsNode);
			for(int i=0;i<this.hostList.Count;i++)
			{
				// Every HostList entry must be a string, since each is cast before writing.
				hostsNode.AppendChild(this.createLeafNode(xmlDocument, XmlConstants.HOST, (String)this.hostList[i]));
			}
			return networkCheckSettingsNode;
		}

		public bool NetworkCheckEnabled
		{
			get
			{
				return networkCheckEnabled;
			}
			set
			{
				this.networkCheckEnabled = value;
			}
		}

		public int PingInterval
		{
			get
			{
				return pingInterval;
			}

			set
			{
				this.pingInterval = value;
			}
		}

		public int MinimumHealthScore
		{
			get
			{
				return minimumHealthScore;
			}

			set
			{
				this.minimumHealthScore = value;
			}
		}

		public ArrayList HostList
		{
			get
			{
				return hostList;
			}

			set
			{
				this.hostList = value;
			}
		}
	}
}
