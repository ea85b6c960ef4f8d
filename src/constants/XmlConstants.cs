/*
 * Defines the element names and flag values used to read and write the XML configuration file.
 * Model classes such as Channel and NetworkCheckSettings switch on these names while parsing and
 * pass them to element builders when writing, so each constant serves both directions. Renaming a
 * value changes both which elements are recognised and which are written.
 */
using System;

namespace StreamGuard1.constants
{
	
	/// <summary>
	/// 
	/// The purpose of this class is to define constants which can be used to represents the XML elements and attributes in the XML configuration file.  Related
	/// constants are grouped together by a comment.
	/// 
	/// </summary>
	internal class XmlConstants
	{
		/// <summary>
		/// Names of the top-level elements; each settings section is its own child element.
		/// </summary>
		public const String APPLICATION = "application";
		public const String GENERAL_SETTINGS="generalSettings";
		public const String STREAM_SETTINGS="streamSettings";
		public const String ALERT_SETTINGS="alertSettings";
		public const String NETWORK_CHECK_SETTINGS="networkCheckSettings";
		public const String HTML_RESULTS_SETTINGS="htmlResultsSettings";

		public const String MUTE_ON_STARTUP="muteOnStartup";
		public const String NUMBER_OF_MEDIA_PLAYERS="numberOfMediaPlayers";
		public const String TEST_DURATION="testDuration";

		/// <summary>
		/// Stream server elements; a server's channels sit under the CHANNELS element.
		/// </summary>
		public const String STREAM_SERVER="streamServer";
		public const String SERVER_NAME="serverName";
		public const String SERVER_DESCRIPTION="serverDescription";
		public const String SERVER_FQDN="serverFqdn";

		public const String CHANNELS="channels";
		public const String CHANNEL="channel";
		public const String CHANNEL_NAME="channelName";
		public const String CHANNEL_URI="channelUri";

		/// <summary>
		/// Child elements under a channel's protocols element; Channel takes each child's element
		/// name as the protocol type.
		/// </summary>
		public const String PROTOCOLS="protocols";
		public const String PROTOCOL_MMS="mms";
		public const String PROTOCOL_RTSPT="rtspt";
		public const String PROTOCOL_RTSPU="rtspu";
		public const String PROTOCOL_HTTP="http";

		/// <summary>
		/// Alert section leaves, followed by the contact list elements it holds.
		/// </summary>
		public const String ALERT_ENABLED="alertEnabled";
		public const String SMTP_SERVER="smtpServer";
		public const String SMTP_USERNAME="smtpUsername";
		public const String SMTP_PASSWORD="smtpPassword";
		public const String FROM_ADDRESS="fromAddress";
		public const String SUBJECT="subject";
		public const String MESSAGE_BODY="messageBody";
		public const String MINIMUM_INTERVAL_NOTIFICATION="minimumIntervalNotification";

		public const String CONTACTS="contacts";
		public const String CONTACT="contact";
		public const String CONTACT_ENABLED="contactEnabled";
		public const String CONTACT_NAME="contactName";
		public const String CONTACT_EMAIL_ADDRESS="contactEmailAddress";

		/// <summary>
		/// Network check leaves; each HOST is a child of HOSTS and carries one host string.
		/// </summary>
		public const String NETWORK_CHECK_ENABLED="networkCheckEnabled";
		public const String PING_INTERVAL="pingInterval";
		public const String MINIMUM_HEALTH_SCORE="minimumHealthScore";
		public const String HOSTS="hosts";
		public const String HOST="host";

		public const String HTML_RESULTS_ENABLED = @"htmlResultsEnabled";
		/// <summary>
		/// The element name carries the htmlResults prefix even though the constant name does not.
		/// </summary>
		public const String HTTP_SERVER_PORT = @"htmlResultsHttpServerPort";
		public const String OVERRIDE_CSS_URL = "htmlResultsOverrideCssUrl";

		/// <summary>
		/// Flag text for boolean settings; the parsers compare against YES exactly, so "y" or "Yes"
		/// reads as false.
		/// </summary>
		public const String YES="Y";
		public const String NO = "N";

		/// <summary>
		/// Element names for license data, then the two license type values.
		/// </summary>
		public const String LICENSE_NAME = "name";
		public const String LICENSE_COMPANY = "company";
		public const String LICENSE_SERIAL = "serial";
		public const String LICENSE_EMAIL = "email";
		public const String LICENSE_SOURCE_IP = "sourceIp";
		public const String LICENSE_START_TIME = "startTime";
		public const String LICENSE_EXPIRE_TIME = "expireTime";
		public const String LICENSE_TYPE = "licenseType";
		public const String LICENSE_COUNT = "licenseCount";
		public const String LICENSE_TYPE_EVALUATION = "EVALUATION";
		public const String LICENSE_TYPE_FULL = "FULL";
	}
}
