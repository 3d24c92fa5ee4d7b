// Stand-in for the screen and the user's hands: runs the app's UI thread, reads one command a line from standard
// input, carries it out on the UI thread, waits until the app has settled, and prints what is on the screen.
// Commands: show, tap, type, key, select, toggle, scroll, press, release, answer, appbar, dismiss, search,
// settings, share, pick, back, wait, quit (see README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Text;
using System.Threading;
using Windows.ApplicationModel.DataTransfer;
using Windows.ApplicationModel.Search;
using Windows.System;
using Windows.UI.ApplicationSettings;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;

namespace WinRT.Host
{
    public static partial class Shell
    {
        static readonly BlockingCollection<(Action action, bool timer)> _queue = new BlockingCollection<(Action, bool)>();
        static Thread _uiThread;
        static long _lastActivity;
        static int _pending;
        static long _httpActive;
        static readonly List<object> _overlays = new List<object>();
        static UIElement _focused;

        /// <summary>How long the UI thread must stay idle before a command counts as done (env SHELL_SETTLE_MS).</summary>
        static readonly int SettleMs = int.TryParse(Environment.GetEnvironmentVariable("SHELL_SETTLE_MS"), out var ms) ? ms : 1200;

        internal static bool OnUIThread => Thread.CurrentThread == _uiThread;

        sealed class UIContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state), false);
            public override void Send(SendOrPostCallback d, object state)
            {
                if (OnUIThread) { d(state); return; }
                using var done = new ManualResetEventSlim();
                Exception error = null;
                Enqueue(() => { try { d(state); } catch (Exception ex) { error = ex; } finally { done.Set(); } }, false);
                done.Wait();
                if (error != null) throw error;
            }
            public override SynchronizationContext CreateCopy() => this;
        }

        static void Enqueue(Action action, bool timer)
        {
            if (_queue.IsAddingCompleted) return;
            if (!timer) { Interlocked.Increment(ref _pending); Touch(); }
            try { _queue.Add((action, timer)); }
            catch (InvalidOperationException) { }   // the app is quitting
        }

        static void Touch() => Interlocked.Exchange(ref _lastActivity, Environment.TickCount64);

        /// <summary>A timer tick: runs on the UI thread but does not keep the shell waiting.</summary>
        internal static void PostTimer(Action action) => Enqueue(action, true);

        internal static void Run(ApplicationInitializationCallback callback)
        {
            _uiThread = Thread.CurrentThread;
            var context = new UIContext();
            SynchronizationContext.SetSynchronizationContext(context);
            Host.UI = context;
            WatchHttp();

            Enqueue(() =>
            {
                Window.Current = new Window();
                callback(new ApplicationInitializationCallbackParams());
                var args = Environment.GetCommandLineArgs();
                Application.Current.Launch(args.Length > 1 ? args[1] : "");
            }, false);

            var reader = new Thread(ReadCommands) { IsBackground = true, Name = "shell" };
            reader.Start();

            foreach (var (action, timer) in _queue.GetConsumingEnumerable())
            {
                try { action(); }
                catch (Exception ex) { Report(ex); }
                finally
                {
                    if (!timer) { Interlocked.Decrement(ref _pending); Touch(); }
                }
            }
            Console.Out.Flush();
            Environment.Exit(0);
        }

        static void Report(Exception ex)
        {
            if (ex is System.Reflection.TargetInvocationException tie && tie.InnerException != null) ex = tie.InnerException;
            Host.Print($"unhandled: {ex.GetType().Name}: {ex.Message}");
            if (Environment.GetEnvironmentVariable("SHELL_TRACE") == "1") Host.Print(ex.StackTrace);
        }

        /// <summary>Counts the HTTP requests in flight (the runtime's http.client.active_requests instrument).</summary>
        static void WatchHttp()
        {
            var listener = new MeterListener
            {
                InstrumentPublished = (instrument, l) =>
                {
                    if (instrument.Meter.Name == "System.Net.Http" && instrument.Name == "http.client.active_requests") l.EnableMeasurementEvents(instrument);
                }
            };
            listener.SetMeasurementEventCallback<long>((instrument, value, tags, state) => { Interlocked.Add(ref _httpActive, value); Touch(); });
            listener.Start();
        }

        /// <summary>Waits until no work is queued, no background work or HTTP request runs, and the UI thread has been idle for the settle time.</summary>
        static void Settle()
        {
            while (true)
            {
                Thread.Sleep(20);
                if (Volatile.Read(ref _pending) > 0 || Host.Busy || Interlocked.Read(ref _httpActive) > 0) { Touch(); continue; }
                if (Environment.TickCount64 - Interlocked.Read(ref _lastActivity) >= SettleMs) return;
            }
        }

        static void ReadCommands()
        {
            Settle();
            while (true)
            {
                Console.Out.Write("> ");
                Console.Out.Flush();
                var line = Console.In.ReadLine();
                if (line == null || line.Trim() == "quit") break;
                if (line.Trim().Length == 0) continue;
                var wait = Execute(line.Trim());
                if (wait > 0) Thread.Sleep(wait);
                Settle();
            }
            _queue.CompleteAdding();
        }

        static int Execute(string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (verb == "wait") return int.TryParse(rest, out var ms) ? ms : 0;
            if (verb == "pick") { Host.PickedFile = rest.Length == 0 ? null : System.IO.Path.GetFullPath(rest); return 0; }
            Exception error = null;
            Host.UI.Send(_ =>
            {
                try { Command(verb, rest); }
                catch (ShellError ex) { error = ex; }
                catch (Exception ex) { Report(ex); }
            }, null);
            if (error != null) Host.Print("error: " + error.Message);
            return 0;
        }

        sealed class ShellError : Exception { public ShellError(string message) : base(message) { } }

        static void Command(string verb, string rest)
        {
            string target = rest, arg = "";
            var sp = rest.IndexOf(' ');
            if (sp >= 0) { target = rest.Substring(0, sp); arg = rest.Substring(sp + 1); }
            switch (verb)
            {
                case "show": Show(); break;
                case "tap": Tap(Find(target)); break;
                case "type":
                    var box = Find(target);
                    Focus(box);
                    if (box is TextBox tb) tb.Text = arg;
                    else if (box is PasswordBox pb) pb.Password = arg;
                    else throw new ShellError(target + " takes no typing");
                    break;
                case "key":
                    var keyTarget = Find(target);
                    if (!Enum.TryParse<VirtualKey>(arg, true, out var key)) throw new ShellError("unknown key " + arg);
                    Focus(keyTarget);
                    // Only KeyUp is raised here, with no KeyDown first, unlike a real key press on
                    // Windows.
                    UIElement.RaiseKeyUp(keyTarget, new KeyRoutedEventArgs { Key = key });
                    break;
                case "select": Select(Find(target), arg); break;
                case "toggle":
                    if (!(Find(target) is ToggleSwitch ts)) throw new ShellError(target + " is not a toggle switch");
                    ts.IsOn = !ts.IsOn;
                    break;
                case "scroll":
                    if (!(Find(target) is ItemsControl list)) throw new ShellError(target + " is not a list");
                    if (!list.LoadMore()) Host.Print("(no more items)");
                    break;
                case "press":
                case "release":
                    var el = Find(target);
                    if (verb == "press") Focus(el);
                    UIElement.RaisePointer(el, new PointerRoutedEventArgs { Pointer = new Pointer { PointerId = 1 } }, verb == "press");
                    break;
                case "answer": Answer(rest); break;
                case "appbar": OpenAppBar(); break;
                case "dismiss": Dismiss(); break;
                case "search": SearchPane.GetForCurrentView().Submit(rest); break;
                case "settings": SettingsPane.GetForCurrentView().Open(); break;
                case "share": DataTransferManager.GetForCurrentView().Share(); break;
                case "back": Back(); break;
                default: throw new ShellError("unknown command " + verb);
            }
        }

        static void Tap(UIElement target)
        {
            if (target is Control c && !c.IsEnabled) throw new ShellError("it is disabled");
            Focus(target);
            UIElement.RaiseTapped(target, new TappedRoutedEventArgs());
            for (var el = target; el != null && !(el is ItemsControl); el = el.VisualParent)
                if (el is ButtonBase button) { if (button.IsEnabled) button.OnClick(); break; }
        }

        static void Select(UIElement target, string arg)
        {
            if (!int.TryParse(arg, out var index)) throw new ShellError("select needs an index");
            if (target is ListViewBase lv && lv.SelectionMode == ListViewSelectionMode.None) throw new ShellError("the list does not select");
            var items = (target as ItemsControl)?.ItemList ?? throw new ShellError("not a list");
            if (index < 0 || index >= items.Count) throw new ShellError($"no item {index}");
            if (target is Selector s) s.SelectedIndex = index;
            else if (target is Pivot p) p.SelectedIndex = index;
            else throw new ShellError("the list does not select");
        }

        internal static void Focus(UIElement element)
        {
            if (_focused == element) return;
            var old = _focused;
            _focused = element;
            old?.RaiseFocus(false);
            element?.RaiseFocus(true);
        }

        // What is open on top of the page: popups, app bars, dialogs and the settings menu, in the order opened.
        internal static void Opened(object overlay) { _overlays.Remove(overlay); _overlays.Add(overlay); }
        internal static void Closed(object overlay) => _overlays.Remove(overlay);

        static void Answer(string arg)
        {
            if (!int.TryParse(arg, out var n)) throw new ShellError("answer needs a number");
            var top = _overlays.LastOrDefault(o => o is MessageDialog || o is SettingsPane);
            int count = top is MessageDialog d ? d.Commands.Count : top is SettingsPane sp ? sp.Commands.Count : throw new ShellError("nothing to answer");
            if (n < 1 || n > count) throw new ShellError($"no choice {n}");
            if (top is MessageDialog md) md.Answer(n - 1); else ((SettingsPane)top).Answer(n - 1);
        }

        static void OpenAppBar()
        {
            // The innermost page on the screen that has an app bar (a page in LandingPage's frame before LandingPage).
            var page = Visible().Select(v => v.element).OfType<Page>().LastOrDefault(p => p.TopAppBar != null || p.BottomAppBar != null);
            var bar = page?.TopAppBar ?? page?.BottomAppBar ?? throw new ShellError("this page has no app bar");
            bar.IsOpen = true;
        }

        static void Dismiss()
        {
            var top = _overlays.LastOrDefault(o => o is Popup p && p.IsLightDismissEnabled || o is AppBar || o is SettingsPane || o is Callisto.Controls.CustomDialog);
            switch (top)
            {
                case Popup p: p.IsOpen = false; break;
                case AppBar a: a.IsOpen = false; break;
                case SettingsPane s: Closed(s); break;
                case Callisto.Controls.CustomDialog c: c.IsOpen = false; break;
                default: throw new ShellError("nothing to dismiss");
            }
        }

        /// <summary>The hardware back button: the innermost frame on the screen that can go back does.</summary>
        static void Back()
        {
            var frame = Visible().Select(v => v.element).OfType<Frame>().LastOrDefault(f => f.CanGoBack);
            if (frame == null) throw new ShellError("nothing to go back to");
            frame.GoBack();
        }
    }
}
