/*
 * Models one alert recipient and converts it to and from a contact XML element. The XML
 * constructor reads the node's child elements by name. toXml writes the same three names under a
 * new contact element, so a saved contact reloads with the same values. EmailService uses
 * ContactEnabled and ContactEmailAddress to choose recipients.
 */
using System;
using System.Xml;
using StreamGuard1.constants;

namespace StreamGuard1.model.configuration
{
    internal class Contact : Base
    {

        private bool contactEnabled;
        private string contactName;
        private string contactEmailAddress;

        #region Accessors

        public bool ContactEnabled
        {
            get
            {
                return contactEnabled;
            }
            set
            {
                contactEnabled = value;
            }
        }

        public string ContactName
        {
            get
            {
                return contactName;
            }
            set
            {
                contactName = value;
            }
        }

        public string ContactEmailAddress
        {
            get
            {
                return contactEmailAddress;
            }
            set
            {
                contactEmailAddress = value;
            }
        }
        #endregion

        #region Constructors

        public Contact()
        {
            contactEnabled = false;
            contactName = ""; 
            contactEmailAddress = ""; 
        }

        /// <summary>
        /// Children with other names are ignored, and a later duplicate overwrites an earlier one.
        /// A missing contactName or contactEmailAddress leaves that field null, unlike the empty
        /// strings set by the parameterless constructor.
        /// </summary>
        public Contact(XmlNode contactNode)
        {
            // contactNode is an xml node that contains the subtree of settings for email alerts
           
            XmlNodeList contactNodeSettings = contactNode.ChildNodes;

            for (int i = 0; i < contactNodeSettings.Count; i++)
            {
                XmlNode node = contactNodeSettings[i];
                switch (node.Name)
                {
                    case "contactEnabled":
                        this.contactEnabled = false;
                        // Only an exact, case-sensitive Y enables the contact; y, yes or an empty
                        // value leave it disabled.
                        if (node.InnerText.Equals("Y"))
                        {
                            this.contactEnabled = true;
                        }
                        break;

                    case "contactName":
                        this.contactName = node.InnerText;
                        break;

                    case "contactEmailAddress":
                        this.contactEmailAddress = node.InnerText;
                        break;

                }
            }
        }

        #endregion
       
        public XmlNode toXml(XmlDocument xmlDocument)
        {
            // Returns a node that belongs to xmlDocument but is not yet attached anywhere; the
            // caller has to append it where it belongs.
            XmlNode contactNode = xmlDocument.CreateElement("contact");
            contactNode.AppendChild(createLeafNode(xmlDocument, "contactEnabled", contactEnabled));
            contactNode.AppendChild(createLeafNode(xmlDocument, "contactName", contactName));
            contactNode.AppendChild(createLeafNode(xmlDocument, "contactEmailAddress", contactEmailAddress));
            return contactNode;
        }

    }

}
