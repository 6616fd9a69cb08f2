// Stand-in for Windows' WMI (System.Management), used when building off Windows, where Mono's own
// System.Management throws from WqlEventQuery's constructor. It holds only what WMIReceiveEvent
// uses and answers the volume-change query (Win32_VolumeChangeEvent): from Start() until Stop() it
// reads the mount table once a second and raises EventArrived whenever it changed.
using System.IO;
using System.Threading;

namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
        internal EventArrivedEventArgs()
        {
        }
    }

    public class ManagementException : Exception
    {
    }

    public class WqlEventQuery
    {
        public WqlEventQuery(string queryOrEventClassName)
        {
        }
    }

    public class ManagementEventWatcher
    {
        private const string MountTable = "/proc/mounts";
        private readonly object sync = new object();
        private Timer timer;
        private string lastMounts;

        public event EventArrivedEventHandler EventArrived;

        public ManagementEventWatcher(WqlEventQuery query)
        {
        }

        public void Start()
        {
            lock (sync)
            {
                lastMounts = File.ReadAllText(MountTable);
                timer = new Timer(Poll, null, 1000, 1000);
            }
        }

        public void Stop()
        {
            lock (sync)
            {
                timer?.Dispose();
                timer = null;
            }
        }

        private void Poll(object state)
        {
            lock (sync)
            {
                if (timer == null)
                {
                    return;
                }
                var mounts = File.ReadAllText(MountTable);
                if (mounts == lastMounts)
                {
                    return;
                }
                lastMounts = mounts;
                EventArrived?.Invoke(this, new EventArrivedEventArgs());
            }
        }
    }
}
