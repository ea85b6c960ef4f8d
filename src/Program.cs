/*
 * Configures logging and shows the no-license form instead of starting when the license file
 * beside the executable is not valid. Otherwise it loads the configuration file named in the app
 * settings and starts the stream monitor. When the results page is enabled it also starts the web
 * server, then runs a message loop with no form.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using com.allario.service;
using StreamGuard1.constants;
using StreamGuard1.forms;
using StreamGuard1.model;
using StreamGuard1.service;

namespace StreamGuard1
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            log4net.Config.XmlConfigurator.Configure();
            string directory = AppDomain.CurrentDomain.BaseDirectory;

            if (!isLicensed(Path.Combine(directory, Constants.LICENSE_FILENAME)))
            {
                Application.Run(new FormNoLicense());
                return;
            }

            Configuration configuration = new Configuration(Path.Combine(directory, ConfigurationManager.AppSettings[Constants.CONFIGURATION_FILE]));
            new MonitorService(configuration).start();
            if (configuration.HtmlResultsSettings.HtmlResultsEnabled)
            {
                new HtmlResultsServer(configuration).start();
            }
            // Running the message loop without a form keeps the process alive. The monitor and
            // server work on background threads, which would end when Main returns.
            Application.Run();
        }

        /// <summary>
        /// True when the license file can be read and the license is valid now.
        /// </summary>
        internal static bool isLicensed(string licenseFile)
        {
            // Any exception, such as a missing file or one thrown while reading the license, is
            // logged and counts as not licensed.
            try
            {
                return new License(File.ReadAllText(licenseFile)).isValid();
            }
            catch (Exception ex)
            {
                LogService.logError("Unable to read the license " + licenseFile, ex);
                return false;
            }
        }
    }
}
