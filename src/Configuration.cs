/*
 * Loads the application's settings from an XML file into five section objects and writes them back
 * to the same file. The constructor first gives every section its defaults, then walks the root
 * element's children and replaces a section whenever a child's name matches one of the five
 * section names; any other child is skipped. Other code reads the sections through the getters and
 * may change their values in place. save then builds a fresh document with the sections in a fixed
 * order and overwrites the file that was read.
 */
using System;
using System.Xml;
using StreamGuard1.constants;
using StreamGuard1.model.configuration;

namespace StreamGuard1
{
    /// <summary>
    /// The settings of the application, read from and saved to its XML configuration file.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// Kept from the constructor so that save writes back to the file that was read.
        /// </summary>
        private string fileName;
        private GeneralSettings generalSettings;
        private StreamSettings streamSettings;
        private AlertSettings alertSettings;
        private NetworkCheckSettings networkCheckSettings;
        private HtmlResultsSettings htmlResultsSettings;

        #region Accessors

        public GeneralSettings GeneralSettings
        {
            get
            {
                return generalSettings;
            }
        }

        public StreamSettings StreamSettings
        {
            get
            {
                return streamSettings;
            }
        }

        public AlertSettings AlertSettings
        {
            get
            {
                return alertSettings;
            }
        }

        public NetworkCheckSettings NetworkCheckSettings
        {
            get
            {
                return networkCheckSettings;
            }
        }

        public HtmlResultsSettings HtmlResultsSettings
        {
            get
            {
                return htmlResultsSettings;
            }
        }

        #endregion

        #region Constructors

        public Configuration(string fileName)
        {
            this.fileName = fileName;

            // a section missing from the file keeps its defaults
            generalSettings = new GeneralSettings();
            streamSettings = new StreamSettings();
            alertSettings = new AlertSettings();
            networkCheckSettings = new NetworkCheckSettings();
            htmlResultsSettings = new HtmlResultsSettings();

            XmlDocument xmlDocument = new XmlDocument();
            // Load throws if the file is missing or is not well-formed XML, so no Configuration
            // object is created.
            xmlDocument.Load(fileName);
            // Only the direct children of the root element are examined, and the root's own name
            // is not checked.
            XmlNodeList nodeList = xmlDocument.DocumentElement.ChildNodes;

            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                // If a section appears twice, the later one wins, because each match builds a new
                // object in place of the earlier one.
                switch (node.Name)
                {
                    case XmlConstants.GENERAL_SETTINGS:
                        generalSettings = new GeneralSettings(node.ChildNodes);
                        break;

                    case XmlConstants.STREAM_SETTINGS:
                        streamSettings = new StreamSettings(node.ChildNodes);
                        break;

                    case XmlConstants.ALERT_SETTINGS:
                        alertSettings = new AlertSettings(node.ChildNodes);
                        break;

                    case XmlConstants.NETWORK_CHECK_SETTINGS:
                        networkCheckSettings = new NetworkCheckSettings(node.ChildNodes);
                        break;

                    case XmlConstants.HTML_RESULTS_SETTINGS:
                        htmlResultsSettings = new HtmlResultsSettings(node.ChildNodes);
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Writes the sections in a fixed order, whatever their order in the loaded file. Children
        /// the constructor skipped are not kept, so they are lost on save.
        /// </summary>
        public void save()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlNode applicationNode = xmlDocument.CreateElement(XmlConstants.APPLICATION);
            xmlDocument.AppendChild(applicationNode);
            applicationNode.AppendChild(generalSettings.toXml(xmlDocument));
            applicationNode.AppendChild(streamSettings.toXml(xmlDocument));
            applicationNode.AppendChild(alertSettings.toXml(xmlDocument));
            applicationNode.AppendChild(networkCheckSettings.toXml(xmlDocument));
            applicationNode.AppendChild(htmlResultsSettings.toXml(xmlDocument));
            // Overwrites the file named at construction with the rebuilt document.
            xmlDocument.Save(fileName);
        }
    }
}
