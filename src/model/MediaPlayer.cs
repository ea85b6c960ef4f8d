/*
 * Pairs a player with the job it is assigned. The player is fixed at construction, while
 * MonitorService reassigns the job in each round before starting playback.
 */
using System;
using WMPLib;

namespace StreamGuard1.model
{
    /// <summary>
    /// A media player and the job it is playing.
    /// </summary>
    public class MediaPlayer
    {
        private JobItem jobItem;
        private WindowsMediaPlayer player;

        #region Accessors

        public JobItem JobItem
        {
            get
            {
                return jobItem;
            }
            set
            {
                // The job is replaced, never cleared, so it still names the last job played until
                // the next assignment.
                jobItem = value;
            }
        }

        public WindowsMediaPlayer Player
        {
            get
            {
                return player;
            }
        }

        #endregion

        #region Constructors

        public MediaPlayer(WindowsMediaPlayer player)
        {
            this.player = player;
        }

        #endregion
    }
}
