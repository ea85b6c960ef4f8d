/*
 * Holds the fields of a license parsed from an XML string and tells whether the current time falls
 * inside its validity window. The constructor reads one element per field by tag name, converts
 * the count to an int and both times from tick counts, and echoes several fields to the console.
 * isValid then compares only the two times and ignores every other field.
 */
using System;
using System.Xml;
using StreamGuard1.constants;
using StreamGuard1.service;

namespace StreamGuard1.model
{

    public class License
    {
        private string name;
        private string company;
        private string serial;
        private string email;
        private string sourceIp;
        private DateTime startTime;
        private DateTime expireTime;
        private string licenseType;
        private int licenseCount;

        #region Accessors

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Company
        {
            get
            {
                return company;
            }
            set
            {
                company = value;
            }
        }

        public string Serial
        {
            get
            {
                return serial;
            }
            set
            {
                serial = value;
            }
        }

        public string Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        public string SourceIp
        {
            get
            {
                return sourceIp;
            }
            set
            {
                sourceIp = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        public DateTime ExpireTime
        {
            get
            {
                return expireTime;
            }
            set
            {
                expireTime = value;
            }
        }

        public string LicenseType
        {
            get
            {
                return licenseType;
            }
            set
            {
                licenseType = value;
            }
        }

        public int LicenseCount
        {
            get
            {
                return licenseCount;
            }
            set
            {
                licenseCount = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The string is parsed as an element fragment with an empty namespace context; with no
        /// XmlResolver on either the reader or the document, no external DTDs or entities are
        /// fetched.
        /// </summary>
        public License(string xmlLicense)
        {
            
            XmlNameTable nt = new NameTable();
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
            XmlParserContext ctx = new XmlParserContext(null, nsmgr, null, XmlSpace.None);
            XmlTextReader xtr = new XmlTextReader(xmlLicense, XmlNodeType.Element, ctx);
            xtr.XmlResolver = null;
            
            XmlDocument xmlDocLicense = new XmlDocument();
            xmlDocLicense.XmlResolver = null;
            // Every field element must be present: GetElementsByTagName(...)[0] yields null for a
            // missing tag, and the following InnerText access throws NullReferenceException. When
            // a tag repeats, only its first occurrence is used.
            xmlDocLicense.Load(xtr);

            // deserialize right here....
            this.name = xmlDocLicense.GetElementsByTagName("name")[0].InnerText;
            this.company = xmlDocLicense.GetElementsByTagName("company")[0].InnerText;
            this.serial = xmlDocLicense.GetElementsByTagName("serial")[0].InnerText;
            this.email = xmlDocLicense.GetElementsByTagName("email")[0].InnerText;
            this.sourceIp = xmlDocLicense.GetElementsByTagName("sourceIp")[0].InnerText;
            this.licenseType = xmlDocLicense.GetElementsByTagName("licenseType")[0].InnerText;
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // for values outside the int range.
            this.licenseCount = Convert.ToInt32(xmlDocLicense.GetElementsByTagName("licenseCount")[0].InnerText);

            // these need to be in a number format for some silly reason
            // the log4net plugin was having trouble with the old way of converting a string to date time.
            this.startTime = new DateTime(Convert.ToInt64(xmlDocLicense.GetElementsByTagName("startTime")[0].InnerText));
            // Both times are DateTime tick counts, in 100-nanosecond units since 0001-01-01. For
            // example, 0 gives DateTime.MinValue, and a negative value or one above
            // DateTime.MaxValue.Ticks throws.
            this.expireTime = new DateTime(Convert.ToInt64(xmlDocLicense.GetElementsByTagName("expireTime")[0].InnerText));
            xtr.Close();

            // Writes the identity and date fields to standard output; licenseType and licenseCount
            // are not printed.
            System.Console.Out.WriteLine(this.name);
            System.Console.Out.WriteLine(this.company);
            System.Console.Out.WriteLine(this.serial);
            System.Console.Out.WriteLine(this.email);
            System.Console.Out.WriteLine(this.sourceIp);
            System.Console.Out.WriteLine((this.startTime.ToString()));
            System.Console.Out.WriteLine(this.expireTime.ToString());
        }

        #endregion

        /// <summary>
        /// This method checks if license is valid.
        /// If it is valid, return true. 
        /// Else it returns false.
        /// </summary>
        /// <returns>true if its valid</returns>
        public bool isValid()
        {
            // Both bounds are exclusive and are compared with the local DateTime.Now, which is
            // read twice, so a license at exactly startTime or expireTime is not valid.
            if (this.startTime < DateTime.Now && DateTime.Now < this.expireTime)
            {
                return true;
            }
            return false;
        }
    }
}
