/*
 * Holds the settings for the HTML results page (whether it is on, the HTTP port and an optional
 * stylesheet URL) and converts them to and from an htmlResultsSettings XML element. The
 * parameterless constructor gives off, port 8080 and no override, while the XML constructor sets
 * only what it finds. HtmlResultsWorker reads OverrideCssUrl and falls back to its default
 * stylesheet when the value is null or empty.
 */
using System;
using System.Xml;

namespace StreamGuard1.model.configuration
{
    public class HtmlResultsSettings : Base
    {
        private bool htmlResultsEnabled;
        private int httpServerPort;
        private string overrideCssUrl;

        #region Accessors

        public bool HtmlResultsEnabled
        {
            get
            {
                return htmlResultsEnabled;
            }
            set
            {
                htmlResultsEnabled = value;
            }
        }

        public int HttpServerPort
        {
            get
            {
                return httpServerPort;
            }
            set
            {
                httpServerPort = value;
            }

        }

        public string OverrideCssUrl
        {
            get
            {
                return overrideCssUrl;
            }
            set
            {
                overrideCssUrl = value;
            }

        }

        #endregion

        #region Constructors

        public HtmlResultsSettings()
        {
            htmlResultsEnabled = false;
            httpServerPort = 8080;
            overrideCssUrl = "";
        }

        /// <summary>
        /// The XML element names carry an htmlResults prefix that the properties lack, and toXml
        /// writes the same prefixed names. A missing port element leaves the port at 0, and a
        /// missing URL element leaves the URL null.
        /// </summary>
        public HtmlResultsSettings(XmlNodeList nodeList)
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                switch (node.Name)
                {
                    case "htmlResultsEnabled":
                        this.htmlResultsEnabled = false;
                        if (node.InnerText.Equals("Y"))
                        {
                            this.htmlResultsEnabled = true;
                        }
                        break;

                    case "htmlResultsHttpServerPort":
                        // Convert.ToInt32 throws on non-numeric text, and the result is not
                        // checked against the 0 to 65535 port range.
                        this.httpServerPort = Convert.ToInt32(node.InnerText);
                        break;

                    case "htmlResultsOverrideCssUrl":
                        this.overrideCssUrl = node.InnerText;
                        break;
                }
            }
        }
        #endregion

        public XmlNode toXml(XmlDocument xmlDocument)
        {
            XmlNode htmlResultsNode = xmlDocument.CreateElement("htmlResultsSettings");
            htmlResultsNode.AppendChild(createLeafNode(xmlDocument, "htmlResultsEnabled", htmlResultsEnabled));
            htmlResultsNode.AppendChild(createLeafNode(xmlDocument, "htmlResultsHttpServerPort", httpServerPort));
            htmlResultsNode.AppendChild(createLeafNode(xmlDocument, "htmlResultsOverrideCssUrl", overrideCssUrl));
            return htmlResultsNode;
        }
    }
}
