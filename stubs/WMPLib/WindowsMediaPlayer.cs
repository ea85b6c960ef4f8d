// Stand-in for the Windows Media Player interop (WMPLib), which cannot run on these machines.
// It holds only the members StreamGuard1 calls and decides from the URL it is given: an http URL
// plays when the server answers 200; mms, rtspt and rtspu play when a TCP connection opens to the
// URL's port (1755 for mms and 554 for rtsp when the URL names none). Anything else is not playing.
using System;
using System.Net;
using System.Net.Sockets;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPlaying = 3
    }

    public interface IWMPControls
    {
        void play();
        void stop();
    }

    public interface IWMPSettings
    {
        bool mute { get; set; }
    }

    public class WindowsMediaPlayer : IWMPControls, IWMPSettings
    {
        private const int TIMEOUT = 5000;

        public string URL { get; set; }

        public WMPPlayState playState { get; private set; }

        public IWMPControls controls
        {
            get { return this; }
        }

        public IWMPSettings settings
        {
            get { return this; }
        }

        bool IWMPSettings.mute { get; set; }

        void IWMPControls.play()
        {
            playState = isAnswering(URL) ? WMPPlayState.wmppsPlaying : WMPPlayState.wmppsStopped;
        }

        void IWMPControls.stop()
        {
            playState = WMPPlayState.wmppsStopped;
        }

        private static bool isAnswering(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                switch (uri.Scheme)
                {
                    case "http":
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                        request.Timeout = TIMEOUT;
                        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                        {
                            return response.StatusCode == HttpStatusCode.OK;
                        }
                    case "mms":
                        return isOpen(uri.Host, uri.Port == -1 ? 1755 : uri.Port);
                    case "rtspt":
                    case "rtspu":
                        return isOpen(uri.Host, uri.Port == -1 ? 554 : uri.Port);
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        private static bool isOpen(string host, int port)
        {
            using (TcpClient client = new TcpClient())
            {
                return client.ConnectAsync(host, port).Wait(TIMEOUT) && client.Connected;
            }
        }
    }
}
