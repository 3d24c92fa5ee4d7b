using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Navigation;

namespace Vine.Framework
{
    /// <summary>
    /// A page that loads its state when navigated to and saves it when navigated from. The state
    /// is kept per page in the frame's history, so going back to a page gives it its saved state.
    /// </summary>
    public class BasePage : NotifyPage
    {
        private static readonly ConditionalWeakTable<Frame, Dictionary<int, Dictionary<string, object>>> _frameStates =
            new ConditionalWeakTable<Frame, Dictionary<int, Dictionary<string, object>>>();
        private LoadStateEventArgs _loadArgs;
        private int _depth;

        /// <summary>
        /// The parameter the page was navigated to with.
        /// </summary>
        public object NavigationParam { get; private set; }

        /// <summary>
        /// The object the page was navigated to with (see NavigateWithObject).
        /// </summary>
        public object NavigationObject
        {
            get { return NavigationParam; }
        }

        public double WindowWidth
        {
            get { return Window.Current.Bounds.Width; }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            NavigationParam = e.Parameter;
            _depth = Frame.BackStackDepth;
            var states = _frameStates.GetOrCreateValue(Frame);
            if (e.NavigationMode == NavigationMode.New)
            {
                // A new page drops the states of the pages that were ahead of it in the history.
                foreach (var depth in new List<int>(states.Keys))
                    if (depth >= _depth)
                        states.Remove(depth);
            }
            Dictionary<string, object> pageState;
            states.TryGetValue(_depth, out pageState);
            _loadArgs = new LoadStateEventArgs(pageState);
            LoadState(this, _loadArgs);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            var pageState = new Dictionary<string, object>();
            SaveState(this, new SaveStateEventArgs(pageState) { NavigationEventArgs = e });
            _frameStates.GetOrCreateValue(Frame)[_depth] = pageState;
        }

        protected virtual void LoadState(object sender, LoadStateEventArgs e)
        {
        }

        protected virtual void SaveState(object sender, SaveStateEventArgs e)
        {
        }

        /// <summary>
        /// Loads the page's state again, as on the last navigation to it.
        /// </summary>
        protected void LoadState()
        {
            LoadState(this, _loadArgs ?? new LoadStateEventArgs(null));
        }
    }

    public class LoadStateEventArgs
    {
        public LoadStateEventArgs(Dictionary<string, object> pageState)
        {
            PageState = pageState;
        }

        public Dictionary<string, object> PageState { get; private set; }
    }

    public class SaveStateEventArgs
    {
        public SaveStateEventArgs(Dictionary<string, object> pageState)
        {
            PageState = pageState;
        }

        public Dictionary<string, object> PageState { get; private set; }

        /// <summary>
        /// The navigation that leaves the page (SourcePageType is the page it goes to).
        /// </summary>
        public NavigationEventArgs NavigationEventArgs { get; set; }
    }
}
