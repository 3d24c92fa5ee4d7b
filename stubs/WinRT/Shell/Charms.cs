// Stand-in for the parts of the Windows shell the app talks to: message dialogs (Windows.UI.Popups), the settings,
// search and share charms (Windows.UI.ApplicationSettings, Windows.ApplicationModel.Search and .DataTransfer),
// activation and suspension (Windows.ApplicationModel[.Activation]), the core window and dispatcher
// (Windows.UI.Core, Windows.ApplicationModel.Core), the application view (Windows.UI.ViewManagement) and string resources
// (Windows.ApplicationModel.Resources). What they show goes on the shell's screen; the shell's commands answer them.
using System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.UI.Popups;
using WinRT.Host;

namespace Windows.UI.Popups
{
    public enum Placement { Default = 0, Above = 1, Below = 2, Left = 3, Right = 4 }
    public delegate void UICommandInvokedHandler(IUICommand command);

    public interface IUICommand
    {
        string Label { get; set; }
        UICommandInvokedHandler Invoked { get; set; }
        object Id { get; set; }
    }

    public sealed class UICommand : IUICommand
    {
        public UICommand(string label) { Label = label; }
        public UICommand(string label, UICommandInvokedHandler action, object commandId) { Label = label; Invoked = action; Id = commandId; }
        public string Label { get; set; }
        public UICommandInvokedHandler Invoked { get; set; }
        public object Id { get; set; }
    }

    /// <summary>Shows on the screen until the shell's `answer n` picks one of its commands.</summary>
    public sealed class MessageDialog
    {
        TaskCompletionSource<IUICommand> _answer;
        public MessageDialog(string content) { Content = content; }
        public MessageDialog(string content, string title) { Content = content; Title = title; }
        public string Content { get; set; }
        public string Title { get; set; }
        public IList<IUICommand> Commands { get; } = new List<IUICommand>();
        public uint DefaultCommandIndex { get; set; }

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            if (Commands.Count == 0) Commands.Add(new UICommand("Close"));
            _answer = new TaskCompletionSource<IUICommand>();
            WinRT.Host.Shell.Opened(this);
            return AsyncInfo.From(_answer.Task);
        }

        internal void Answer(int index)
        {
            WinRT.Host.Shell.Closed(this);
            var command = Commands[index];
            command.Invoked?.Invoke(command);
            _answer.TrySetResult(command);
        }

        internal IEnumerable<string> Lines()
        {
            yield return $"Dialog \"{Title}\" \"{Content}\"";
            for (int i = 0; i < Commands.Count; i++) yield return $"  ({i + 1}) {Commands[i].Label}";
        }
    }
}

namespace Windows.UI.ApplicationSettings
{
    public enum SettingsEdgeLocation { Right = 0, Left = 1 }

    public sealed class SettingsCommand : IUICommand
    {
        public SettingsCommand(object settingsCommandId, string label, UICommandInvokedHandler handler) { Id = settingsCommandId; Label = label; Invoked = handler; }
        public string Label { get; set; }
        public UICommandInvokedHandler Invoked { get; set; }
        public object Id { get; set; }
    }

    public sealed class SettingsPaneCommandsRequest { public IList<SettingsCommand> ApplicationCommands { get; } = new List<SettingsCommand>(); }
    public sealed class SettingsPaneCommandsRequestedEventArgs { public SettingsPaneCommandsRequest Request { get; } = new SettingsPaneCommandsRequest(); }

    /// <summary>The settings charm: `settings` asks the app for its commands and lists them; `answer n` runs one.</summary>
    public sealed class SettingsPane
    {
        static readonly SettingsPane _current = new SettingsPane();
        public static SettingsPane GetForCurrentView() => _current;
        /// <summary>
        /// The edge is fixed at Right here, whereas the platform's SettingsPane.Edge gives Left
        /// when the display language reads right to left.
        /// </summary>
        public static SettingsEdgeLocation Edge => SettingsEdgeLocation.Right;
        public static void Show() => _current.Open();
        public event TypedEventHandler<SettingsPane, SettingsPaneCommandsRequestedEventArgs> CommandsRequested;
        internal IList<SettingsCommand> Commands { get; private set; } = new List<SettingsCommand>();

        internal void Open()
        {
            var args = new SettingsPaneCommandsRequestedEventArgs();
            CommandsRequested?.Invoke(this, args);
            Commands = args.Request.ApplicationCommands;
            WinRT.Host.Shell.Opened(this);
        }

        internal void Answer(int index)
        {
            WinRT.Host.Shell.Closed(this);
            var command = Commands[index];
            command.Invoked?.Invoke(command);
        }

        internal IEnumerable<string> Lines()
        {
            yield return "Settings";
            for (int i = 0; i < Commands.Count; i++) yield return $"  ({i + 1}) {Commands[i].Label}";
        }
    }
}

namespace Windows.ApplicationModel.Search
{
    public sealed class SearchPaneQuerySubmittedEventArgs
    {
        public string QueryText { get; internal set; }
    }

    /// <summary>The search charm: `search text` submits a query to the running app.</summary>
    public sealed class SearchPane
    {
        static readonly SearchPane _current = new SearchPane();
        public static SearchPane GetForCurrentView() => _current;
        public event TypedEventHandler<SearchPane, SearchPaneQuerySubmittedEventArgs> QuerySubmitted;
        /// <summary>
        /// This stub only prints a line, whereas the platform's SearchPane.Show opens the search
        /// pane on screen.
        /// </summary>
        public void Show() => Host.Print("search pane open");

        internal void Submit(string query)
        {
            if (QuerySubmitted != null) QuerySubmitted(this, new SearchPaneQuerySubmittedEventArgs { QueryText = query });
            else Windows.UI.Xaml.Application.Current.SearchActivated(query);
        }
    }
}

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackagePropertySet
    {
        public string Title { get; set; }
    }

    public sealed class DataPackage
    {
        public DataPackagePropertySet Properties { get; } = new DataPackagePropertySet();
        internal Uri Link;
        public void SetWebLink(Uri value) => Link = value;
    }

    public sealed class DataRequest
    {
        public DataPackage Data { get; set; } = new DataPackage();
    }

    public sealed class DataRequestedEventArgs { public DataRequest Request { get; } = new DataRequest(); }

    /// <summary>The share charm: asks the app for its data and prints what would be shared.</summary>
    public sealed class DataTransferManager
    {
        static readonly DataTransferManager _current = new DataTransferManager();
        public static DataTransferManager GetForCurrentView() => _current;
        public static void ShowShareUI() => _current.Share();
        public event TypedEventHandler<DataTransferManager, DataRequestedEventArgs> DataRequested;

        internal void Share()
        {
            var args = new DataRequestedEventArgs();
            if (DataRequested == null) { Host.Print("share: nothing to share"); return; }
            DataRequested(this, args);
            var r = args.Request;
            Host.Print($"share: title=\"{r.Data.Properties.Title}\" link={r.Data.Link}");
        }
    }
}

namespace Windows.ApplicationModel
{
    /// <summary>
    /// Complete has an empty body here, so nothing waits on the deferral; on the platform,
    /// suspension is held until Complete is called.
    /// </summary>
    public sealed class SuspendingDeferral { public void Complete() { } }
    public sealed class SuspendingOperation { public SuspendingDeferral GetDeferral() => new SuspendingDeferral(); }
    public sealed class SuspendingEventArgs { public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation(); }
}

namespace Windows.ApplicationModel.Activation
{
    /// <summary>
    /// This stub declares no members, whereas the platform's IActivatedEventArgs carries Kind,
    /// PreviousExecutionState and SplashScreen.
    /// </summary>
    public interface IActivatedEventArgs { }

    public sealed class LaunchActivatedEventArgs : IActivatedEventArgs
    {
        public string Arguments { get; internal set; } = "";
    }

    public sealed class SearchActivatedEventArgs : IActivatedEventArgs
    {
        public string QueryText { get; internal set; } = "";
    }
}

namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority { Idle = -2, Low = -1, Normal = 0, High = 1 }
    public delegate void DispatchedHandler();

    /// <summary>The UI thread's dispatcher.</summary>
    public sealed class CoreDispatcher
    {
        internal static readonly CoreDispatcher Instance = new CoreDispatcher();
        public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback)
        {
            var done = new TaskCompletionSource<bool>();
            Action run = () => { try { agileCallback(); done.SetResult(true); } catch (Exception ex) { done.SetException(ex); } };
            // Low and idle priority work (a background refresh) runs like a timer tick: it does not keep the shell waiting.
            if (priority < CoreDispatcherPriority.Normal) WinRT.Host.Shell.PostTimer(run); else Host.Post(run);
            return AsyncInfo.From(done.Task);
        }
    }

    public sealed class CoreWindow
    {
        public CoreDispatcher Dispatcher => CoreDispatcher.Instance;
    }

    /// <summary>
    /// Empty in this stub; the platform's VisibilityChangedEventArgs carries a Visible flag.
    /// </summary>
    public sealed class VisibilityChangedEventArgs { }
    /// <summary>
    /// Empty in this stub; the platform's WindowSizeChangedEventArgs carries the new Size.
    /// </summary>
    public sealed class WindowSizeChangedEventArgs { }
}

namespace Windows.ApplicationModel.Core
{
    public static class CoreApplication
    {
        public static CoreApplicationView MainView { get; } = new CoreApplicationView();
    }

    /// <summary>The app's main view: the window's core window, from any thread.</summary>
    public sealed class CoreApplicationView
    {
        internal CoreApplicationView() { }
        public Windows.UI.Core.CoreWindow CoreWindow => Windows.UI.Xaml.Window.Current?.CoreWindow;
    }
}

namespace Windows.UI.ViewManagement
{
    public sealed class ApplicationView
    {
        static readonly ApplicationView _current = new ApplicationView();
        public static ApplicationView GetForCurrentView() => _current;
        /// <summary>
        /// These three values are fixed here: the view always reports full screen and never
        /// adjacent to an edge, whereas the platform's ApplicationView reflects the window's actual
        /// placement.
        /// </summary>
        public bool IsFullScreen => true;
        public bool AdjacentToLeftDisplayEdge => false;
        public bool AdjacentToRightDisplayEdge => false;
    }
}

namespace Windows.ApplicationModel.Resources
{
    /// <summary>The app's strings: the .resw file embedded in the app (logical name ending in Resources.resw).</summary>
    public sealed class ResourceLoader
    {
        static Dictionary<string, string> _strings;
        public static ResourceLoader GetForCurrentView() => new ResourceLoader();
        public string GetString(string resource) => Strings.TryGetValue(resource.Replace('/', '.'), out var s) ? s : "";

        static Dictionary<string, string> Strings
        {
            get
            {
                if (_strings != null) return _strings;
                _strings = new Dictionary<string, string>();
                var app = Windows.UI.Xaml.Application.Current?.GetType().Assembly;
                // Only the first embedded resource whose name ends in Resources.resw is read, with
                // no language qualifiers, whereas the platform's ResourceLoader chooses strings by
                // the user's language from the app's resource files.
                var name = app?.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("Resources.resw"));
                if (name == null) return _strings;
                using var stream = app.GetManifestResourceStream(name);
                foreach (var data in XDocument.Load(stream).Root.Elements("data"))
                    _strings[(string)data.Attribute("name")] = (string)data.Element("value");
                return _strings;
            }
        }

        /// <summary>The property texts an x:Uid names: keys "Uid.Property".</summary>
        internal static IEnumerable<(string property, string text)> Uid(string uid) =>
            Strings.Where(kv => kv.Key.StartsWith(uid + ".")).Select(kv => (kv.Key.Substring(uid.Length + 1), kv.Value)).ToList();
    }
}
