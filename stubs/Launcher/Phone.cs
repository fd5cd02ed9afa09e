// The phone as the launcher drives it: starts the MainLauncher activity, runs the main thread's
// queue until the app is idle, routes the app's requests to the server replacement when
// APP_SERVER_HOST names it, and shows the current page as text.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using Activity = Android.App.Activity;
using ActivityAttribute = Android.App.ActivityAttribute;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Launcher
{
    public class Phone
    {
        /// <summary>The setting that names the host of the server replacement.</summary>
        public const string ServerHostSetting = "APP_SERVER_HOST";

        readonly List<Target> targets = new List<Target>();
        readonly List<Page> shown = new List<Page>();
        readonly ConcurrentQueue<AlertArguments> alerts = new ConcurrentQueue<AlertArguments>();
        static int requestsInFlight;
        int baseline;
        static string serverHost;

        public bool Closed { get; private set; }

        public void Start()
        {
            serverHost = System.Environment.GetEnvironmentVariable(ServerHostSetting);
            if (!string.IsNullOrEmpty(serverHost))
            {
                QUABETO.Beneficiary.Utils.CLSURL = "http://" + serverHost + "/QUABETO.Beneficiary.WEB_API/";
                QUABETO.Beneficiary.Utils.HostCheckDomain = serverHost;
            }
            HttpObserver.Subscribe();
            Android.OS.Process.Killed += () => Closed = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Enqueue(alert));

            // Pool threads already busy before the app starts (the host's own) are not the app's work.
            baseline = BusyWorkers();
            Type type = FindMainLauncher();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.PerformCreate(null);
            RunUntilIdle();
        }

        static Type FindMainLauncher()
        {
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                string name = AssemblyName.GetAssemblyName(file).Name;
                if (name.StartsWith("System") || name.StartsWith("Microsoft") || name.StartsWith("xunit") || name.StartsWith("Xamarin") || name.StartsWith("SQLite"))
                    continue;
                Type type = Assembly.Load(name).GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
                if (type != null)
                    return type;
            }
            throw new InvalidOperationException("no activity has MainLauncher = true");
        }

        #region The main thread

        /// <summary>
        /// Runs the main thread's queue until nothing is left to run, no request is in flight and
        /// no background work is running, or until the limit has passed.
        /// </summary>
        public void RunUntilIdle(int limitMs = 30000)
        {
            var clock = Stopwatch.StartNew();
            TimeSpan quietSince = clock.Elapsed;
            while (!Closed && clock.ElapsedMilliseconds < limitMs)
            {
                if (RunOne(20))
                {
                    quietSince = clock.Elapsed;
                    continue;
                }
                if (Volatile.Read(ref requestsInFlight) > 0 || ThreadPool.PendingWorkItemCount > 0 || BusyWorkers() > baseline)
                {
                    quietSince = clock.Elapsed;
                    continue;
                }
                if ((clock.Elapsed - quietSince).TotalMilliseconds >= 150)
                    break;
            }
            ShowPages();
        }

        /// <summary>Runs the main thread's queue for a while, as time passes on the phone.</summary>
        public void Wait(int ms)
        {
            var clock = Stopwatch.StartNew();
            while (!Closed && clock.ElapsedMilliseconds < ms)
                RunOne(20);
            RunUntilIdle();
        }

        bool RunOne(int waitMs)
        {
            Action action;
            if (!AndroidPlatformServices.MainQueue.TryTake(out action, waitMs))
                return false;
            Run(action);
            return true;
        }

        void Run(Action action)
        {
            // As on Android's main thread, an await there resumes on the main thread.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(mainContext);
            try
            {
                action();
                ShowPages();
            }
            catch (Exception ex)
            {
                // An exception on Android's main thread ends the app.
                Console.WriteLine("[crash] " + ex);
                Closed = true;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        readonly SynchronizationContext mainContext = new MainThreadContext();

        /// <summary>The main thread's SynchronizationContext: what is posted to it waits in the main queue.</summary>
        class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                Device.BeginInvokeOnMainThread(() => callback(state));
            }
        }

        static int BusyWorkers()
        {
            int max, available, io;
            ThreadPool.GetMaxThreads(out max, out io);
            ThreadPool.GetAvailableThreads(out available, out io);
            return max - available;
        }

        /// <summary>
        /// Does what the Android platform does for the pages on screen: enables them and sends
        /// Appearing to those that came into view and Disappearing to those that left it.
        /// </summary>
        void ShowPages()
        {
            var now = new List<Page>();
            CollectShown(Application.Current?.MainPage, now);
            foreach (Page page in shown.Where(p => !now.Contains(p)).ToList())
                page.SendDisappearing();
            foreach (Page page in now)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
            }
            shown.Clear();
            shown.AddRange(now);
        }

        static void CollectShown(Page page, List<Page> pages)
        {
            if (page == null)
                return;
            pages.Add(page);
            if (page is NavigationPage navigation)
                CollectShown(navigation.CurrentPage, pages);
            else if (page is MasterDetailPage masterDetail)
            {
                CollectShown(masterDetail.Master, pages);
                CollectShown(masterDetail.Detail, pages);
            }
            foreach (Page modal in page.Navigation.ModalStack)
                CollectShown(modal, pages);
        }

        #endregion

        #region The screen

        class Target
        {
            public Element Element;
            public ListView List;
            public object Item;
        }

        /// <summary>The page the user sees: inside navigation, the current page; of a drawer page, the open part.</summary>
        public Page CurrentPage
        {
            get
            {
                Page page = Application.Current?.MainPage;
                if (page != null && page.Navigation.ModalStack.Count > 0)
                    page = page.Navigation.ModalStack.Last();
                while (true)
                {
                    if (page is NavigationPage navigation)
                        page = navigation.CurrentPage;
                    else if (page is MasterDetailPage masterDetail)
                        page = masterDetail.IsPresented ? masterDetail.Master : masterDetail.Detail;
                    else
                        return page;
                }
            }
        }

        MasterDetailPage Drawer
        {
            get
            {
                Page page = Application.Current?.MainPage;
                while (page is NavigationPage navigation)
                    page = navigation.CurrentPage;
                return page as MasterDetailPage;
            }
        }

        public string Render()
        {
            targets.Clear();
            var screen = new StringBuilder();
            Page page = CurrentPage;
            if (page == null)
                return "(no page)";
            if (Drawer != null)
                screen.AppendLine(Drawer.IsPresented ? "[drawer open: 'drawer' closes it]" : "[drawer closed: 'drawer' opens it]");
            screen.AppendLine("== " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title) + " ==");
            RenderElement(page, screen, 0);
            AlertArguments alert;
            if (alerts.TryPeek(out alert))
            {
                screen.AppendLine("!! " + alert.Title + ": " + alert.Message);
                screen.AppendLine(alert.Accept != null ? "!! yes: " + alert.Accept + " / no: " + alert.Cancel : "!! ok: " + alert.Cancel);
            }
            return screen.ToString().TrimEnd();
        }

        string Number(Element element, ListView list = null, object item = null)
        {
            targets.Add(new Target { Element = element, List = list, Item = item });
            return "[" + targets.Count + "] ";
        }

        static bool Tappable(Element element)
        {
            return element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        }

        void RenderElement(Element element, StringBuilder screen, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            string pad = new string(' ', depth * 2);
            string tap = Tappable(element) ? Number(element) : "";
            switch (element)
            {
                case Label label:
                    string text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
                    if (!string.IsNullOrWhiteSpace(text) || tap.Length > 0)
                        screen.AppendLine(pad + tap + text);
                    return;
                case Entry entry:
                    screen.AppendLine(pad + Number(entry) + "<" + entry.Placeholder + "> " + (entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text));
                    return;
                case Editor editor:
                    screen.AppendLine(pad + Number(editor) + "<" + editor.Placeholder + "> " + editor.Text);
                    return;
                case Button button:
                    screen.AppendLine(pad + Number(button) + "(" + button.Text + ")" + (button.IsEnabled ? "" : " disabled"));
                    return;
                case Picker picker:
                    screen.AppendLine(pad + Number(picker) + picker.Title + ": " + (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-")
                        + "  {" + string.Join(", ", picker.Items.Select((choice, i) => i + " " + choice)) + "}");
                    return;
                case Image image:
                    screen.AppendLine(pad + tap + "image " + (image.Source as FileImageSource)?.File);
                    return;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        screen.AppendLine(pad + "(working...)");
                    return;
                case ListView list:
                    RenderList(list, screen, depth);
                    return;
            }
            if (tap.Length > 0)
                screen.AppendLine(pad + tap + "tap area:");
            IEnumerable<Element> children = ((IElementController)element).LogicalChildren;
            if (element is Grid)
                children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c));
            foreach (Element child in children.ToList())
                RenderElement(child, screen, tap.Length > 0 ? depth + 1 : depth);
        }

        void RenderList(ListView list, StringBuilder screen, int depth)
        {
            if (list.ItemsSource == null)
                return;
            foreach (object entry in list.ItemsSource.Cast<object>().ToList())
            {
                if (list.IsGroupingEnabled)
                {
                    RenderCell(list, list.GroupHeaderTemplate, entry, screen, depth, null);
                    foreach (object item in ((IEnumerable)entry).Cast<object>().ToList())
                        RenderCell(list, list.ItemTemplate, item, screen, depth + 1, Number(list, list, item));
                }
                else
                    RenderCell(list, list.ItemTemplate, entry, screen, depth, Number(list, list, entry));
            }
        }

        void RenderCell(ListView list, DataTemplate template, object item, StringBuilder screen, int depth, string row)
        {
            string pad = new string(' ', depth * 2);
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, list);
            Cell cell = template?.CreateContent() as Cell;
            if (cell == null)
            {
                screen.AppendLine(pad + row + item);
                return;
            }
            cell.Parent = list;
            cell.BindingContext = item;
            if (cell is TextCell textCell)
            {
                screen.AppendLine(pad + row + textCell.Text + " " + textCell.Detail);
                return;
            }
            var inner = new StringBuilder();
            RenderElement(((ViewCell)cell).View, inner, 0);
            string[] lines = inner.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
            screen.AppendLine(pad + row + "| " + string.Join(" | ", lines) + " |");
        }

        #endregion

        #region Commands

        /// <summary>
        /// Carries out one command of the user: tap N, type N text, pick N index, select N, drawer,
        /// back, yes, no, ok, open Name, signin UserID, wait seconds. Returns what to tell the user.
        /// </summary>
        public string Execute(string line)
        {
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words[0].ToLowerInvariant();
            string answer = null;
            Run(() => answer = Perform(command, words));
            RunUntilIdle();
            return answer;
        }

        string Perform(string command, string[] words)
        {
            AlertArguments alert;
            switch (command)
            {
                case "yes":
                case "no":
                case "ok":
                    if (!alerts.TryDequeue(out alert))
                        return "no alert is shown";
                    alert.SetResult(command != "no" && alert.Accept != null);
                    return null;
                case "back":
                    if (alerts.TryDequeue(out alert))
                    {
                        alert.SetResult(false);
                        return null;
                    }
                    Page main = Application.Current.MainPage;
                    if (!main.SendBackButtonPressed())
                    {
                        // With no handler and no modal page, Back ends the whole process, unlike
                        // Android, where Back on the first screen finishes the activity and leaves
                        // the process running.
                        if (main.Navigation.ModalStack.Count > 0)
                            main.Navigation.PopModalAsync();
                        else
                            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    }
                    return null;
                case "drawer":
                    if (Drawer == null)
                        return "this page has no drawer";
                    Drawer.IsPresented = !Drawer.IsPresented;
                    return null;
                case "open":
                    return Open(words.Length > 1 ? words[1] : "");
                case "signin":
                    Application.Current.Resources["UserID"] = words.Length > 1 ? words[1] : "";
                    return null;
                case "wait":
                    Wait((int)(double.Parse(words[1]) * 1000));
                    return null;
            }
            int number;
            if (words.Length < 2 || !int.TryParse(words[1], out number) || number < 1 || number > targets.Count)
                return "unknown command or number: " + string.Join(" ", words);
            Target target = targets[number - 1];
            switch (command)
            {
                case "tap":
                case "select":
                    if (target.List != null)
                        target.List.SelectedItem = target.Item;
                    else if (target.Element is Button button)
                        ((IButtonController)button).SendClicked();
                    else if (target.Element is View view && Tappable(view))
                        foreach (TapGestureRecognizer gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            gesture.SendTapped(view);
                    else
                        return "nothing to tap there";
                    return null;
                case "type":
                    string text = words.Length > 2 ? words[2] : "";
                    if (target.Element is InputView input)
                        input.Text = text;
                    else
                        return "nothing to type into there";
                    return null;
                case "pick":
                    if (target.Element is Picker picker)
                        picker.SelectedIndex = int.Parse(words[2]);
                    else
                        return "nothing to pick there";
                    return null;
            }
            return "unknown command: " + command;
        }

        /// <summary>Opens a page of the app that no menu reaches, as a deep link would.</summary>
        string Open(string name)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetName().Name.StartsWith("QUABETO"))
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Page).IsAssignableFrom(t));
            if (type == null)
                return "no page named " + name;
            var page = (Page)Activator.CreateInstance(type, type.GetConstructors()[0].GetParameters().Select(p => p.DefaultValue).ToArray());
            Page top = Application.Current.MainPage;
            while (top is MasterDetailPage masterDetail)
                top = masterDetail.Detail;
            if (page is MasterDetailPage || !(top is NavigationPage))
                Application.Current.MainPage = page is MasterDetailPage ? page : new NavigationPage(page);
            else
                top.Navigation.PushAsync(page);
            return null;
        }

        #endregion

        #region The network

        /// <summary>
        /// Watches the app's HTTP requests: counts those in flight and, when a server host is set,
        /// sends those for other hosts to it, keeping the original Host.
        /// </summary>
        class HttpObserver : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            static int subscribed;

            public static void Subscribe()
            {
                if (Interlocked.Exchange(ref subscribed, 1) == 0)
                    DiagnosticListener.AllListeners.Subscribe(new HttpObserver());
            }

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this);
            }

            public void OnNext(KeyValuePair<string, object> pair)
            {
                if (pair.Key == "System.Net.Http.HttpRequestOut.Start")
                {
                    Interlocked.Increment(ref requestsInFlight);
                    var request = (HttpRequestMessage)pair.Value.GetType().GetProperty("Request").GetValue(pair.Value);
                    Uri uri = request.RequestUri;
                    if (!string.IsNullOrEmpty(serverHost) && uri.Authority != serverHost)
                    {
                        request.Headers.Host = uri.Host;
                        request.RequestUri = new Uri("http://" + serverHost + uri.PathAndQuery);
                    }
                }
                else if (pair.Key == "System.Net.Http.HttpRequestOut.Stop")
                    Interlocked.Decrement(ref requestsInFlight);
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }
        }

        #endregion
    }
}
