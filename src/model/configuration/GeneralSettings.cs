/*
 * Holds the general program settings (muting at startup, media player count and test duration) and
 * converts them to and from a generalSettings XML element. The parameterless constructor gives
 * defaults of unmuted, 4 players and 30. The XML constructor starts from zero values and sets only
 * the fields whose elements it finds. toXml writes the same element names it reads, so settings
 * keep their values through a save and reload.
 */
using System;
using System.Xml;

namespace StreamGuard1.model.configuration
{
    public class GeneralSettings : Base
    {
        private bool muteOnStartup;
        private int numberOfMediaPlayers;
        private int testDuration;

        #region Accessors

        public bool MuteOnStartup
        {
            get
            {
                return muteOnStartup;
            }
            set
            {
                muteOnStartup = value;
            }
        }

        public int NumberOfMediaPlayers
        {
            get
            {
                return numberOfMediaPlayers;
            }
            set
            {
                numberOfMediaPlayers = value;
            }

        }

        public int TestDuration
        {
            get
            {
                return testDuration;
            }
            set
            {
                testDuration = value;
            }

        }

        #endregion

        #region Constructors

        public GeneralSettings()
        {
            muteOnStartup = false; // set mute off by default
            numberOfMediaPlayers = 4;
            testDuration = 30; 
        }

        public GeneralSettings(XmlNodeList nodeList)
        {
            
            // Unknown element names are skipped; a missing numberOfMediaPlayers or testDuration
            // stays 0 rather than taking the defaults of the parameterless constructor.
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                switch (node.Name)
                {
                    case "muteOnStartup":
                        this.muteOnStartup = false;
                        if (node.InnerText.Equals("Y"))
                        {
                            this.muteOnStartup = true;
                        }
                        break;

                    case "numberOfMediaPlayers":
                        // The text is parsed as a 16-bit value, so anything above 32767 or below
                        // -32768 throws OverflowException even though the field is an int.
                        this.numberOfMediaPlayers = Convert.ToInt16(node.InnerText);
                        break;

                    case "testDuration":
                        this.testDuration = Convert.ToInt16(node.InnerText);
                        break;
                }
            }
        }

        #endregion

        public XmlNode toXml(XmlDocument xmlDocument)
        {
            XmlNode generalSettingsNode = xmlDocument.CreateElement("generalSettings");
            generalSettingsNode.AppendChild(createLeafNode(xmlDocument, "muteOnStartup", this.muteOnStartup));
            generalSettingsNode.AppendChild(createLeafNode(xmlDocument, "numberOfMediaPlayers", this.numberOfMediaPlayers));
            generalSettingsNode.AppendChild(createLeafNode(xmlDocument, "testDuration", this.testDuration));
            return generalSettingsNode;
        }
    }
}
