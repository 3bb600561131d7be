// Stand-in for Xam.Plugin.Connectivity (not served here): reports this
// machine's network state through System.Net.NetworkInformation.
using System.Net.NetworkInformation;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    /// <summary>
    /// Keeps one IConnectivity under a lock, built on first read or handed in through the setter;
    /// this one reads IsConnected from NetworkInterface.GetIsNetworkAvailable and raises
    /// ConnectivityChanged on NetworkChange availability events.
    /// </summary>
    public static class CrossConnectivity
    {
        private static readonly object sync = new object();
        private static IConnectivity current;

        // A host or test may hand in its own implementation.
        public static IConnectivity Current
        {
            get
            {
                lock (sync)
                {
                    if (current == null)
                    {
                        current = new ConnectivityImplementation();
                    }
                    return current;
                }
            }
            set
            {
                lock (sync)
                {
                    current = value;
                }
            }
        }
    }

    public class ConnectivityImplementation : IConnectivity
    {
        public ConnectivityImplementation()
        {
            NetworkChange.NetworkAvailabilityChanged += (sender, e) => OnConnectivityChanged(e.IsAvailable);
        }

        public event ConnectivityChangedEventHandler ConnectivityChanged;

        public virtual bool IsConnected
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }

        protected void OnConnectivityChanged(bool isConnected)
        {
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs { IsConnected = isConnected });
        }
    }
}
