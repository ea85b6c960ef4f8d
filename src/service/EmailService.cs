/*
 * Sends alert emails when a monitored stream goes down or comes back. Both notify methods turn the
 * enabled contacts into addresses with convertRecipients, fill the $ tags in the configured
 * subject and body with replaceTags, and send through sendMessage using the configured SMTP server
 * and optional login. Down alerts are throttled per stream server through a Hashtable of
 * last-notification times supplied by the caller. Recovery alerts are sent every time and leave
 * that table unchanged.
 */
using System;
using System.Net.Mail;
using System.Collections;
using StreamGuard1.model.configuration;
using StreamGuard1;
using StreamGuard1.model;
using System.Net.Mime;

namespace StreamGuard1.service
{
    public class EmailService
    {
        public EmailService()
        {
            
        }

        public MailAddressCollection convertRecipients(ArrayList recipients)
        {
            MailAddressCollection mailAddressCollection = new MailAddressCollection();

            for (int i = 0; i < recipients.Count; i++)
            {
                Contact contact = (Contact)recipients[i];
                // Disabled contacts are skipped, and an address that MailAddress rejects is logged
                // and skipped, so the result may be empty or shorter than the contact list.
                if (contact.ContactEnabled)
                {
                    try
                    {
                        MailAddress mailToAddress = new MailAddress(contact.ContactEmailAddress);
                        mailAddressCollection.Add(mailToAddress);
                    }
                    catch (Exception ex)
                    {
                        LogService.logError("Trying to send alert to an invalid address " + contact.ContactEmailAddress, ex);
                    }
                }
            }
            return mailAddressCollection;
        }

        public void notifyBroadcastStreamDown(Configuration configuration, MediaPlayer mediaPlayer, Hashtable lastNotificationStreamServer)
        {
            // The table must already hold a DateTime for this server name; a missing key makes the
            // unboxing cast throw.
            TimeSpan ts = DateTime.Now - (DateTime) lastNotificationStreamServer[mediaPlayer.JobItem.ServerName];
            LogService.logInfo("Last notification on server " + mediaPlayer.JobItem.ServerName + " : " + ((DateTime)lastNotificationStreamServer[mediaPlayer.JobItem.ServerName]).ToString() + ". Which was " + ts.TotalSeconds + " seconds ago.");
            // The interval setting is in minutes. For example, 15 gives a 900-second gap, so an
            // alert 901 seconds after the last one goes out and one at exactly 900 seconds is
            // suppressed.
            if (ts.TotalSeconds > (configuration.AlertSettings.MinimumIntervalNotification * 60))
            {
                MailAddressCollection to = convertRecipients(configuration.AlertSettings.ContactList);

                string subject = replaceTags(configuration.AlertSettings.Subject, mediaPlayer);
                string body = replaceTags(configuration.AlertSettings.MessageBody, mediaPlayer);
                
                if (sendMessage(
                    configuration.AlertSettings.SmtpServer,
                    to,
                    new MailAddress(configuration.AlertSettings.FromAddress),
                    subject,
                    body,
                    configuration.AlertSettings.SmtpUsername,
                    configuration.AlertSettings.SmtpPassword))
                {
                    // The timestamp moves only when the send succeeds, so after a failure, or when
                    // there were no recipients, the next down report tries again.
                    lastNotificationStreamServer[mediaPlayer.JobItem.ServerName] = DateTime.Now;
                }
                
            }
            else if (ts.TotalSeconds <= (configuration.AlertSettings.MinimumIntervalNotification * 60))
            {
                LogService.logDebug("Not sending email alert because a notification was recently sent for this stream server [" + mediaPlayer.JobItem.ServerName + "].");
            }
        }

        public void notifyBroadcastStreamUp(Configuration configuration, MediaPlayer mediaPlayer, Hashtable lastNotificationStreamServer)
        {
            MailAddressCollection to = convertRecipients(configuration.AlertSettings.ContactList);

            // The prefix is added before tag replacement, so tags in the configured subject are
            // still filled.
            string subject = "[RECOVERED] - " + configuration.AlertSettings.Subject;
            subject = replaceTags(subject, mediaPlayer);
            string body = replaceTags(configuration.AlertSettings.MessageBody, mediaPlayer);

            // The result is ignored, and no timestamp is recorded for recoveries.
            sendMessage(
                configuration.AlertSettings.SmtpServer,
                to,
                new MailAddress(configuration.AlertSettings.FromAddress),
                subject,
                body,
                configuration.AlertSettings.SmtpUsername,
                configuration.AlertSettings.SmtpPassword);
            
        }

        private string replaceTags(string str, MediaPlayer mediaPlayer)
        {

            // Date and time use the current culture's short formats, and a tag absent from the
            // text is left alone.
            str = str.Replace("$date", System.DateTime.Now.ToShortDateString());
            str = str.Replace("$time", System.DateTime.Now.ToShortTimeString());
            str = str.Replace("$url", mediaPlayer.JobItem.Url);
            str = str.Replace("$server", mediaPlayer.JobItem.ServerName);
            str = str.Replace("$channel", mediaPlayer.JobItem.ChannelName);

            return str;
        }

        private bool sendMessage(string smtpServer,  MailAddressCollection to, MailAddress from, string subject, string body, string smtpUsername, string smtpPassword)
        {


            // With no recipients nothing is sent, and false is returned without contacting the
            // server.
            if (to != null && to.Count > 0)
            {
                MailMessage message = new MailMessage();
                message.From = from;
                for (int i = 0; i < to.Count; i++)
                {
                    message.To.Add(to[i]);
                }
                message.Subject = subject;
                message.Body = body;

                try
                {
                    SmtpClient client = new SmtpClient(smtpServer);


                    // Credentials, and with them SSL, are used only when both the username and the
                    // password are non-empty; otherwise the message is sent without credentials
                    // over a plain connection.
                    if (!string.IsNullOrEmpty(smtpUsername) && !string.IsNullOrEmpty(smtpPassword))
                    {
                        System.Net.NetworkCredential credential = new System.Net.NetworkCredential(smtpUsername, smtpPassword);
                        client.UseDefaultCredentials = false;
                        client.Credentials = credential;
                        client.EnableSsl = true;
                        LogService.logDebug("Sending alert with SMTP AUTH enabled.");
                    }
                    else
                    {
                        LogService.logDebug("Sending alert with SMTP AUTH disabled.");
                    }

                    client.Send(message);
                    LogService.logInfo("Email has been successfully sent.");
                    return true;
                }
                catch (SmtpException ex)
                {
                    // Only SmtpException is caught and turned into false; any other exception from
                    // SmtpClient propagates to the caller.
                    LogService.logError("Exception in trying to send email alerts.", ex);
                }
            }
            return false;
        }
    }
}
