/*
 * Holds the settings for e-mail alerts about stream failures: whether they are on, how mail is
 * sent and worded, a minimum interval, and the people to notify. The parameterless constructor
 * sets defaults. The XML constructor starts from those defaults through this() and overrides each
 * value whose element it finds, so a missing element keeps its default and an unknown one is
 * skipped. toXml writes every value back under an alert settings element, with the contacts nested
 * in their own element. The createLeafNode helper inherited from Base turns each value into a
 * leaf.
 */
using System;
using System.Collections;
using System.Xml;
using StreamGuard1.constants;

namespace StreamGuard1.model.configuration
{
    public class AlertSettings : Base
    {
        private bool alertEnabled;
        private string smtpServer;
        private string smtpUsername;
        private string smtpPassword;
        private string fromAddress;
        private string subject;
        private string messageBody;
        private int minimumIntervalNotification;
        /// <summary>
        /// Holds Contact objects. The list is untyped, and toXml casts each entry to Contact.
        /// </summary>
        private ArrayList contactList;

        #region Accessors

        public bool AlertEnabled
        {
            get
            {
                return alertEnabled;
            }
            set
            {
                alertEnabled = value;
            }
        }

        public string SmtpServer
        {
            get
            {
                return smtpServer;
            }
            set
            {
                smtpServer = value;
            }
        }

        public string SmtpUsername
        {
            get
            {
                return smtpUsername;
            }
            set
            {
                smtpUsername = value;
            }
        }

        public string SmtpPassword
        {
            get
            {
                return smtpPassword;
            }
            set
            {
                smtpPassword = value;
            }
        }

        public string FromAddress
        {
            get
            {
                return fromAddress;
            }
            set
            {
                fromAddress = value;
            }
        }

        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        public string MessageBody
        {
            get
            {
                return messageBody;
            }
            set
            {
                messageBody = value;
            }
        }

        /// <summary>
        /// In minutes.
        /// </summary>
        public int MinimumIntervalNotification
        {
            get
            {
                return minimumIntervalNotification;
            }
            set
            {
                minimumIntervalNotification = value;
            }
        }

        public ArrayList ContactList
        {
            get
            {
                return contactList;
            }
            set
            {
                contactList = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Used for a configuration whose alert section is missing, and as the starting point of
        /// the XML constructor. Strings start empty rather than null, and the interval starts at 15
        /// minutes.
        /// </summary>
        public AlertSettings()
        {
            alertEnabled = false;
            smtpServer = "";
            smtpUsername = "";
            smtpPassword = "";
            fromAddress = "";
            subject = "";
            messageBody = "";
            minimumIntervalNotification = 15;
            contactList = new ArrayList();
        }

        /// <summary>
        /// The this() call runs the defaults first, so any element absent from nodeList keeps its
        /// default value.
        /// </summary>
        public AlertSettings(XmlNodeList nodeList) : this()
        {
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList.Item(i);
                switch (node.Name)
                {
                    case XmlConstants.ALERT_ENABLED:
                        // Only text exactly equal to XmlConstants.YES turns alerts on. Any other
                        // text, including a different case or surrounding whitespace, leaves them
                        // off.
                        this.alertEnabled = node.InnerText.Equals(XmlConstants.YES);
                        break;

                    case XmlConstants.SMTP_SERVER:
                        this.smtpServer = node.InnerText;
                        break;

                    case XmlConstants.SMTP_USERNAME:
                        this.smtpUsername = node.InnerText;
                        break;

                    case XmlConstants.SMTP_PASSWORD:
                        this.smtpPassword = node.InnerText;
                        break;

                    case XmlConstants.FROM_ADDRESS:
                        this.fromAddress = node.InnerText;
                        break;

                    case XmlConstants.SUBJECT:
                        this.subject = node.InnerText;
                        break;

                    case XmlConstants.MESSAGE_BODY:
                        this.messageBody = node.InnerText;
                        break;

                    case XmlConstants.MINIMUM_INTERVAL_NOTIFICATION:
                        // Convert.ToInt32 throws on text that is not a whole number or lies
                        // outside the int range, which aborts loading the whole configuration.
                        this.minimumIntervalNotification = Convert.ToInt32(node.InnerText);
                        break;

                    case XmlConstants.CONTACTS:
                        // Contacts are appended to the list created by the defaults, so a second
                        // contacts element adds to the list rather than replacing it. Each child
                        // element is passed to Contact as a whole node.
                        for (int j = 0; j < node.ChildNodes.Count; j++)
                        {
                            contactList.Add(new Contact(node.ChildNodes[j]));
                        }
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the section element but does not attach it; the caller appends it to the
        /// document. The contacts element is written even when the list is empty.
        /// </summary>
        public XmlNode toXml(XmlDocument xmlDocument)
        {
            XmlNode alertSettingsNode = xmlDocument.CreateElement(XmlConstants.ALERT_SETTINGS);
            // The loader reads alerts as enabled only from the text XmlConstants.YES, so the text
            // written here for true must match it for a save and load to keep the setting.
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.ALERT_ENABLED, alertEnabled));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SMTP_SERVER, smtpServer));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SMTP_USERNAME, smtpUsername));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SMTP_PASSWORD, smtpPassword));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.FROM_ADDRESS, fromAddress));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.SUBJECT, subject));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.MESSAGE_BODY, messageBody));
            alertSettingsNode.AppendChild(createLeafNode(xmlDocument, XmlConstants.MINIMUM_INTERVAL_NOTIFICATION, minimumIntervalNotification));
            XmlNode contactsNode = xmlDocument.CreateElement(XmlConstants.CONTACTS);
            alertSettingsNode.AppendChild(contactsNode);
            // Contacts are written in list order, so a save followed by a load keeps them in the
            // same order.
            for (int i = 0; i < contactList.Count; i++)
            {
                contactsNode.AppendChild(((Contact)contactList[i]).toXml(xmlDocument));
            }
            return alertSettingsNode;
        }
    }
}
