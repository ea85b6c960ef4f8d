/*
 * Holds the shared static texts and status colors for the GUI: message box titles and prompts,
 * tooltip texts for the passed, untested and failed stream counts, and placeholder tags that begin
 * with "$". Nothing here holds state or logic.
 */
using System;
namespace StreamGuard1.constants
{
	/// <summary>
	/// A class that holds key constants related for GUI messaging in the
	/// AllaRio application
	/// </summary>
	internal class MessageConstants
	{
		/// <summary>
		/// Built once, when the type is first initialized, from Application.ProductVersion. The
		/// lines are separated with "\r\n" so the about box shows them on separate lines.
		/// </summary>
		public static String HELP_ABOUT = "AllaRio Version " + System.Windows.Forms.Application.ProductVersion + "\r\n(C) Copyright 2007 vendor.example.\r\n\r\nProtecting your Streaming Business.";
		/// <summary>
		/// These are static fields, not const, because a Color struct is not a compile-time
		/// constant.
		/// </summary>
		public static System.Drawing.Color COLOR_OK = System.Drawing.Color.LightGreen;
		public static System.Drawing.Color COLOR_NA = System.Drawing.Color.LightGray;
		public static System.Drawing.Color COLOR_ERR = System.Drawing.Color.Red;
		public static System.Drawing.Color COLOR_TESTING = System.Drawing.Color.Yellow;
		public static System.Drawing.Color COLOR_RETEST = System.Drawing.Color.Orange;
		/// <summary>
		/// Const strings are copied into each caller at compile time, so a change here needs
		/// callers rebuilt.
		/// </summary>
		public const String TITLE_MESSAGEBOX_ERROR = "Warning!";
		public const String TITLE_MESSAGEBOX_INFO = "Information";
		public const String DUPLICATE_SERVER_NAME = "The server name already exists, please enter a new name.";
		public const String DUPLICATE_CHANNEL_NAME = "The channel name already exists, please enter a new name.";
		public const String WARNING_SERVER_CONTAINS_CHANNELS = "The server contains channels that will also be deleted if you delete this server.  Proceed?";
		public const String WARNING_LOSE_CHANGES = "Any changes performed will not be saved. Do you want to proceed?";
		public const String UNABLE_SAVE_FILE = "Unable to save the file because it's opened by another program.";
		public const String INFO_CONFIG_CHANGE_RESTART = "Changes have not been applied. Please restart the application to load the new changes.";
		public const String INFO_REQUEST_IMMEDIATE_TEST = "Request for an immediate test of this channel has been received.  The test will be executed right after the current set of tests.";
		public const String TIP_SUMMARY_COUNT_OK = "Number of streams that passed.";
		public const String TIP_SUMMARY_COUNT_NA = "Number of streams that have yet to be tested.";
		public const String TIP_SUMMARY_COUNT_ERR = "Number of streams that failed.";
		/// <summary>
		/// Each tag token starts with "$" so that it stands apart from ordinary text.
		/// </summary>
		public const String TAG_DATE = "$date";
		public const String TAG_TIME = "$time";
		public const String TAG_SERVER = "$server";
		public const String TAG_CHANNEL = "$channel";
		public const String TAG_URL = "$url";
	}
}
