/*
 * Shared string constants: protocol status values shown on the results page, alert states, the
 * scheme separator and fixed file and setting names.
 */
namespace StreamGuard1.constants
{
    class Constants
    {
        /// <summary>
        /// Protocol and StreamSettings write these same values as literals, so any change here must
        /// be matched there.
        /// </summary>
        public const string  STATUS_OK = "OK";
        public const string STATUS_ERR = "ERR";
        public const string STATUS_NA = "N/A";
        public const string STATUS_TESTING = "TESTING";
        public const string STATUS_RETEST = "RETEST";

        
        public const string STATE_OK = "OK";
        public const string STATE_ERR = "ERR";

        public const string URL_DELIMETER = "://";
        public const string EMAIL_RECIPIENT_DELIMETER = ";";

        public const string CONFIGURATION_FILE = "configurationFile";

        public const string LICENSE_FILENAME = "license.dat" ;

    }

}
