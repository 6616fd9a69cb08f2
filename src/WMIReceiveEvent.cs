/*
 * Runs a caller-supplied action whenever Windows reports a volume change through WMI. The
 * constructor only builds the watcher and attaches the handler; events arrive after Start is
 * called and stop after Stop.
 */
using System;
using System.Management;

namespace PhotoCopyTool
{
    class WMIReceiveEvent
    {
        ManagementEventWatcher watcher;
        private readonly Action action;
        public WMIReceiveEvent(Action action)
        {
            this.action = action;
            try
            {
                WqlEventQuery query = new WqlEventQuery("SELECT * FROM Win32_VolumeChangeEvent");
                watcher =  new ManagementEventWatcher(query);

                // Set up the delegate that will handle the change event.
                Console.WriteLine("Waiting for an event...");
                watcher.EventArrived += new EventArrivedEventHandler(HandleEvent);
            }
            catch (ManagementException)
            {
            }
        }

        // The event handler.
        private void HandleEvent(object sender, EventArrivedEventArgs e)
        {
            Console.WriteLine("Win32_VolumeChangeEvent event occurred.");
            // This runs on the watcher's background thread for every volume change event, whatever
            // its type. An action that touches controls must marshal to the UI thread itself.
            action?.Invoke();
        }

        public void Start()
        {
            watcher.Start();
        }

        public void Stop()
        {
            watcher.Stop();
        }
    }
}
