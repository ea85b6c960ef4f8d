/*
 * Tests every enabled stream in rounds on a background thread. The constructor flattens the
 * configured servers, channels and protocols into a queue of jobs and creates the configured
 * number of players. start launches the endless round loop and, when enabled, a timer for the
 * network check. In each round every player takes the next job and all play at once for the test
 * duration. Then each result is recorded in the stream settings, logged on error and turned into
 * an alert on a change of state, and the job goes back to the bottom of the queue.
 */
using System;
using System.Collections;
using System.Threading;
using StreamGuard1.constants;
using StreamGuard1.model;
using StreamGuard1.model.configuration;
using WMPLib;

namespace StreamGuard1.service
{
    /// <summary>
    /// Plays every enabled stream in turn, records its status, logs failures and sends the alerts;
    /// runs the network check when it is enabled.
    /// </summary>
    public class MonitorService
    {
        private Configuration configuration;
        private StreamGuard1.model.Queue queue;
        private ArrayList mediaPlayers;
        /// <summary>
        /// Keyed by server name; the same table is handed to the e-mail service on every alert.
        /// </summary>
        private Hashtable lastNotificationStreamServer;
        private EmailService emailService;
        private PingService pingService;
        private Timer networkCheckTimer;

        public MonitorService(Configuration configuration)
        {
            this.configuration = configuration;
            queue = new StreamGuard1.model.Queue();
            mediaPlayers = new ArrayList();
            lastNotificationStreamServer = new Hashtable();
            emailService = new EmailService();
            pingService = new PingService();

            ArrayList streamServers = configuration.StreamSettings.streamServers;
            for (int i = 0; i < streamServers.Count; i++)
            {
                StreamServer streamServer = (StreamServer)streamServers[i];
                // Servers that share a name share one entry.
                lastNotificationStreamServer[streamServer.ServerName] = DateTime.MinValue;

                for (int j = 0; j < streamServer.ChannelList.Count; j++)
                {
                    Channel channel = (Channel)streamServer.ChannelList[j];
                    for (int k = 0; k < channel.Protocols.Count; k++)
                    {
                        Protocol protocol = (Protocol)channel.Protocols[k];
                        if (protocol.ProtocolEnabled)
                        {
                            // The queue is filled only here, so a protocol enabled later is not
                            // tested until a new MonitorService is built.
                            queue.addToBottom(new JobItem(streamServer.ServerName, channel.ChannelName, protocol.ProtocolType, protocol.getFullUrl()));
                        }
                    }
                }
            }

            // With zero players no job is ever played, but each round still sleeps for the test
            // duration.
            for (int i = 0; i < configuration.GeneralSettings.NumberOfMediaPlayers; i++)
            {
                WindowsMediaPlayer player = new WindowsMediaPlayer();
                player.settings.mute = configuration.GeneralSettings.MuteOnStartup;
                mediaPlayers.Add(new MediaPlayer(player));
            }
        }

        public void start()
        {
            Thread thread = new Thread(run);
            thread.IsBackground = true;
            thread.Start();

            if (configuration.NetworkCheckSettings.NetworkCheckEnabled)
            {
                // A due time of 0 runs the first check at once. PingInterval is in minutes, so 5
                // gives 5 * 60 * 1000 = 300000 ms. The field keeps the timer referenced while the
                // service lives.
                networkCheckTimer = new Timer(checkNetwork, null, 0, configuration.NetworkCheckSettings.PingInterval * 60 * 1000);
            }
        }

        private void run()
        {
            // Rounds run back to back; the only pause is the sleep inside each round.
            while (true)
            {
                runRound();
            }
        }

        /// <summary>
        /// Each player takes the next job from the queue and plays it for the test duration;
        /// then the results are recorded and the jobs go back to the bottom of the queue.
        /// </summary>
        public void runRound()
        {
            ArrayList playing = new ArrayList();
            // Each player takes at most one job per round, and the loop stops early once the queue
            // is empty. With 4 players and 10 jobs, round one plays jobs 1 to 4 and returns them
            // to the bottom. Round two then plays 5 to 8, and round three plays 9, 10, 1 and 2.
            for (int i = 0; i < mediaPlayers.Count && queue.getCount() > 0; i++)
            {
                MediaPlayer mediaPlayer = (MediaPlayer)mediaPlayers[i];
                mediaPlayer.JobItem = (JobItem)queue.getFirstItem();
                // Marked as testing before playback starts, so the status during the round shows
                // the stream is under test.
                configuration.StreamSettings.reportStatus(mediaPlayer.JobItem, Constants.STATUS_TESTING);
                mediaPlayer.Player.URL = mediaPlayer.JobItem.Url;
                mediaPlayer.Player.controls.play();
                playing.Add(mediaPlayer);
            }

            // The players play at the same time, so one sleep covers them all and a round lasts
            // about TestDuration seconds however many players there are.
            Thread.Sleep(configuration.GeneralSettings.TestDuration * 1000);

            for (int i = 0; i < playing.Count; i++)
            {
                MediaPlayer mediaPlayer = (MediaPlayer)playing[i];
                JobItem jobItem = mediaPlayer.JobItem;
                // Read before reportStatus records this round's result.
                string previousState = configuration.StreamSettings.getPreviousState(jobItem);
                // The play state is read while the stream is still playing, before stop changes
                // it.
                configuration.StreamSettings.reportStatus(jobItem, mediaPlayer.Player.playState);
                mediaPlayer.Player.controls.stop();
                string status = configuration.StreamSettings.getStatus(jobItem);

                if (status.Equals(Constants.STATUS_ERR))
                {
                    LogService.logStreamException(mediaPlayer);
                }

                if (configuration.AlertSettings.AlertEnabled)
                {
                    // Alerts are sent only on a change: OK to error sends a down alert, and error
                    // to OK an up alert. Repeated errors or repeated OKs send nothing.
                    if (previousState.Equals(Constants.STATE_OK) && status.Equals(Constants.STATUS_ERR))
                    {
                        emailService.notifyBroadcastStreamDown(configuration, mediaPlayer, lastNotificationStreamServer);
                    }
                    else if (previousState.Equals(Constants.STATE_ERR) && status.Equals(Constants.STATUS_OK))
                    {
                        emailService.notifyBroadcastStreamUp(configuration, mediaPlayer, lastNotificationStreamServer);
                    }
                }

                // Returning the job to the bottom makes it wait behind all other jobs before its
                // next test.
                queue.addToBottom(jobItem);
            }
        }

        /// <summary>
        /// Runs on the timer thread, alongside the rounds. It pings the configured hosts, turns the
        /// results into a percentage score and logs a warning only when the score is below the
        /// minimum. With a minimum of 80, a score of 75 warns, while a score of exactly 80 is
        /// logged as info.
        /// </summary>
        private void checkNetwork(object state)
        {
            NetworkCheckSettings networkCheckSettings = configuration.NetworkCheckSettings;
            double score = pingService.getScore(pingService.doSanityCheck(networkCheckSettings.HostList));

            if (score < networkCheckSettings.MinimumHealthScore)
            {
                LogService.logWarning("Network health score " + score + "% is below the minimum of " + networkCheckSettings.MinimumHealthScore + "%.");
            }
            else
            {
                LogService.logInfo("Network health score " + score + "%.");
            }
        }
    }
}
