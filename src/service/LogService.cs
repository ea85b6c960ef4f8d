/*
 * Static wrapper around log4net with two loggers: a general one named after this class for the
 * usual levels, and one named "StreamExceptionIncidentToFile" used only for stream incidents.
 * Log4net configuration, matched by logger name, decides where each one writes.
 */
using System;
using System.Windows.Forms;
using log4net;
using StreamGuard1.model;

namespace StreamGuard1.service
{
	/// <summary>
	/// 
	/// Summary description for LogService.
	/// 
	/// </summary>
	public class LogService
	{
		/// <summary>
		/// DeclaringType gives LogService, so this logger is named after that type.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// Fetched by a fixed name, so configuration can route incidents apart from the general
		/// log.
		/// </summary>
		private static readonly ILog logIncidentFile = LogManager.GetLogger("StreamExceptionIncidentToFile");

		//
		// DEBUG
		//
		public static void logDebug(string message)
		{
			log.Debug(message);
		}

		
		//
		// INFO
		//
		public static void logInfo(string message)
		{
			log.Info(message);
		}

		//
		// WARN
		//
		public static void logWarning(string message)
		{
			log.Warn(message);
		}

		//
		// ERROR
		//
		public static void logError(string message)
		{
			log.Error(message);
		}

		/// <summary>
		/// The exception is passed to log4net alongside the message so it is logged with it.
		/// </summary>
		public static void logError(string message, Exception exception)
		{
			log.Error(message, exception);
		}

		//
		// FATAL
		//
		public static void logFatal(string message)
		{
			log.Fatal(message);
		}

		
		//
		// LOG STREAM EXCEPTION EVENT TO FILE
		//
		public static void logStreamException(MediaPlayer mediaPlayer)
		{
			// Written at Error level; for example a Url of U, server S and channel C gives "Error
			// experienced with streaming from (U).  Server: S. Channel: C", and both mediaPlayer
			// and its JobItem must be non-null.
			logIncidentFile.Error("Error experienced with streaming from (" + mediaPlayer.JobItem.Url + ").  Server: " + mediaPlayer.JobItem.ServerName + ". Channel: " + mediaPlayer.JobItem.ChannelName);
		}

		public static void logStreamException(String message)
		{
				// Same incident logger, for callers that already have message text.
				logIncidentFile.Error(message);
		}
	}
}
