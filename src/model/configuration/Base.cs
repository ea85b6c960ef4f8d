/*
 * Base class for the configuration models, giving each a way to build a single text-only XML
 * element from a bool, string or int value.
 */
using System;
using System.Xml;

namespace StreamGuard1.model.configuration
{
    public class Base
    {
        protected XmlNode createLeafNode(XmlDocument xmlDocument, string name, bool value)
        {
            XmlNode node = xmlDocument.CreateElement(name);
            // Booleans are written as Y or N; the subclass readers treat only an exact Y as true.
            node.InnerText = ((value) ? "Y" : "N");
            return node;
        }

        protected XmlNode createLeafNode(XmlDocument xmlDocument, string name, string value)
        {
            XmlNode node = xmlDocument.CreateElement(name);
            node.InnerText = value;
            return node;
        }

        protected XmlNode createLeafNode(XmlDocument xmlDocument, string name, int value)
        {
            XmlNode node = xmlDocument.CreateElement(name);
            node.InnerText = Convert.ToString(value);
            return node;
        }

    }
}
