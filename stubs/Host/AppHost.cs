// Part of the phone-platform stand-in: starts the app on the host's main thread, runs its
// lifecycle (start, appearing and disappearing of the page shown) and collects the alerts,
// action sheets and prompts the app shows, for whoever drives it to answer.
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ZalbeVex.Host
{
    public class AppHost : IDisposable
    {
        private readonly SynchronizationContext _previous = SynchronizationContext.Current;
        private static long _requests;
        private static readonly MeterListener Requests = new MeterListener
        {
            InstrumentPublished = (instrument, listener) =>
            {
                if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests")
                    listener.EnableMeasurementEvents(instrument);
            }
        };

        static AppHost()
        {
            // The HTTP requests under way, which System.Net.Http counts up and down as they start and end.
            Requests.SetMeasurementEventCallback<long>((instrument, change, tags, state) => Interlocked.Add(ref _requests, change));
            Requests.Start();
        }

        public AppHost()
        {
            MainThread = new MainThread();
            SynchronizationContext.SetSynchronizationContext(MainThread);
            Device.PlatformServices = new PlatformServices(MainThread);
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(null);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IDeserializer, PropertiesStore>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => Alerts.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => ActionSheets.Add(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => Prompts.Add(args));
        }

        public MainThread MainThread { get; }
        public Application App { get; private set; }
        public Page ShownPage { get; private set; }
        public List<AlertArguments> Alerts { get; } = new List<AlertArguments>();
        public List<ActionSheetArguments> ActionSheets { get; } = new List<ActionSheetArguments>();
        public List<PromptArguments> Prompts { get; } = new List<PromptArguments>();
        public event Action<Page> PageShown;

        /// <summary>
        /// Creates the app as a platform does, sends it the start and runs until it is idle.
        /// </summary>
        public Application Start()
        {
            App = new ZalbeVex.Shared.App();
            App.SendStart();
            RunUntilIdle();
            return App;
        }

        /// <summary>
        /// Runs the main thread until the condition holds; false when the timeout passes first.
        /// </summary>
        public bool RunUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (true)
            {
                Track();
                if (condition())
                    return true;
                if (DateTime.UtcNow > end)
                    return false;
                MainThread.RunOne(TimeSpan.FromMilliseconds(20));
            }
        }

        /// <summary>
        /// Runs the main thread until nothing has been queued for quietMs and no HTTP request is
        /// under way, as the app waits for the gateway's answer (at most timeoutMs).
        /// </summary>
        public void RunUntilIdle(int quietMs = 300, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (DateTime.UtcNow < end && (MainThread.RunOne(TimeSpan.FromMilliseconds(quietMs)) || Interlocked.Read(ref _requests) > 0))
                Track();
            Track();
        }

        /// <summary>
        /// Sends disappearing and appearing when the page on top changes, as a renderer does.
        /// </summary>
        private void Track()
        {
            var page = App?.MainPage?.Navigation.ModalStack.LastOrDefault() ?? App?.MainPage;
            page = Visible(page);
            if (page == ShownPage)
                return;
            ShownPage?.SendDisappearing();
            for (Element element = page; element != null; element = element.Parent)
            {
                if (element is VisualElement visual)
                    visual.IsPlatformEnabled = true;
                if (element is MasterDetailPage master)
                    master.Master.IsPlatformEnabled = true;
            }
            ShownPage = page;
            page?.SendAppearing();
            PageShown?.Invoke(page);
        }

        private static Page Visible(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation:
                    return Visible(navigation.CurrentPage);
                case MasterDetailPage master:
                    return master.IsPresented ? master.Master : Visible(master.Detail);
                case TabbedPage tabbed:
                    return Visible(tabbed.CurrentPage);
                default:
                    return page;
            }
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            SynchronizationContext.SetSynchronizationContext(_previous);
        }
    }
}
