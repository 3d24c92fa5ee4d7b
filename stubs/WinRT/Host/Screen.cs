// Stand-in for the screen: what `show` prints (one line per named, text-bearing or tappable element that is on the
// screen, list items as [i] through their template) and how a command's target is found among those elements.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Windows.UI.ApplicationSettings;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Documents;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Shapes;

namespace WinRT.Host
{
    public static partial class Shell
    {
        /// <summary>The roots of the screen: the window's content, then what is open on top of it without a place in the tree.</summary>
        static IEnumerable<UIElement> Roots()
        {
            if (Window.Current?.Content != null) yield return Window.Current.Content;
            foreach (var o in _overlays.ToList())
                if (o is Popup p && p.VisualParent == null) yield return p;
        }

        /// <summary>Every element on the screen, with its depth, in screen order.</summary>
        static IEnumerable<(UIElement element, int depth)> Visible()
        {
            foreach (var root in Roots())
                foreach (var v in Visible(root, 0)) yield return v;
        }

        /// <summary>Closed popups and dialogs are not on the screen at all.</summary>
        static bool Shown(UIElement el) => el switch
        {
            Popup p => p.IsOpen,
            Callisto.Controls.CustomDialog d => d.IsOpen,
            AppBar bar when !(bar is CommandBar) => bar.IsOpen,
            _ => true
        };

        static IEnumerable<(UIElement element, int depth)> Visible(UIElement el, int depth)
        {
            if (el.Visibility == Visibility.Collapsed || !Shown(el)) yield break;
            yield return (el, depth);
            foreach (var child in el.VisualChildren().ToList())
                if (el.ChildIsLive(child))
                    foreach (var v in Visible(child, depth + 1)) yield return v;
        }

        static void Show()
        {
            var sb = new StringBuilder();
            foreach (var root in Roots()) Render(root, 0, sb);
            foreach (var o in _overlays.ToList())
            {
                if (o is MessageDialog d) foreach (var l in d.Lines()) sb.AppendLine(l);
                if (o is SettingsPane s) foreach (var l in s.Lines()) sb.AppendLine(l);
            }
            Console.Out.Write(sb.ToString());
        }

        static void Render(UIElement el, int indent, StringBuilder sb)
        {
            if (el.Visibility == Visibility.Collapsed || !Shown(el)) return;
            var line = Describe(el);
            if (line != null) { sb.Append(' ', indent * 2).AppendLine(line); indent++; }
            if (el is ItemsControl list && !(el is Pivot))
            {
                for (int i = 0; i < list.Containers.Count; i++)
                {
                    var container = list.Containers[i];
                    if (container.Visibility == Visibility.Collapsed) continue;
                    var item = new StringBuilder();
                    foreach (var child in container.VisualChildren().ToList()) Render(child, indent + 1, item);
                    var selected = container is SelectorItem si && si.IsSelected ? " (selected)" : "";
                    var own = container == list.ItemList.ElementAtOrDefault(i) ? Describe(container) : null;
                    sb.Append(' ', indent * 2).Append('[').Append(i).Append(']').Append(own != null ? " " + own : "").AppendLine(selected);
                    if (item.Length == 0 && !(list.ItemList[i] is UIElement) && own == null) sb.Append(' ', (indent + 1) * 2).AppendLine(Quote(list.ItemList[i]?.ToString()));
                    sb.Append(item);
                }
                return;
            }
            if (el is Pivot pivot)
            {
                if (pivot.Title is UIElement title) Render(title, indent, sb);
                for (int i = 0; i < pivot.Containers.Count; i++)
                {
                    var selected = i == pivot.SelectedIndex;
                    sb.Append(' ', indent * 2).Append('[').Append(i).Append("] ").Append(Describe(pivot.Containers[i]) ?? "PivotItem").AppendLine(selected ? " (selected)" : "");
                    if (selected) foreach (var child in pivot.Containers[i].VisualChildren().ToList()) Render(child, indent + 1, sb);
                }
                return;
            }
            foreach (var child in el.VisualChildren().ToList())
                if (el.ChildIsLive(child)) Render(child, indent, sb);
        }

        static string Quote(string s) => s == null ? null
            : "\"" + string.Concat(s.Select(c => c == '\n' ? " " : c >= '\uE000' && c <= '\uF8FF' ? $"\\u{(int)c:X4}" : c.ToString())) + "\"";

        /// <summary>One line for an element that is named, bears text, can be tapped or shows media; null for the rest.</summary>
        static string Describe(UIElement el)
        {
            var fe = el as FrameworkElement;
            string text = null, extra = "";
            bool always = false;
            switch (el)
            {
                case TextBlock tb: text = tb.Text; break;
                case TextBox tb: text = tb.Text; always = true; break;
                case PasswordBox pb: text = new string('*', pb.Password.Length); always = true; break;
                case ToggleSwitch ts: text = ts.Header?.ToString(); extra = ts.IsOn ? " [on]" : " [off]"; always = true; break;
                case Image img: extra = img.Source != null ? " src=" + img.Source : ""; always = img.Source != null; break;
                case MediaElement me: extra = $" src={me.Source} {me.CurrentState}"; always = true; break;
                case Microsoft.PlayerFramework.MediaPlayer mp: extra = $" src={mp.Source} {mp.CurrentState}{(mp.IsLooping ? " looping" : "")}"; always = true; break;
                case ProgressRing pr: extra = pr.IsActive ? " active" : ""; break;
                case RangeBase rb: extra = $" value={rb.Value:0.##}"; break;
                case Callisto.Controls.CustomDialog cd: text = cd.Title; always = cd.IsOpen; break;
                case Popup p: always = p.IsOpen; break;
                case AppBar bar: always = bar.IsOpen || bar is CommandBar; break;
                case AppBarButton ab: text = ab.Label ?? ab.Content as string; always = true; break;
                case ContentControl cc: text = cc.Content is string || cc.Content is ValueType ? cc.Content.ToString() : null; break;
                case ContentPresenter cp: text = cp.Content is UIElement ? null : cp.Content?.ToString(); break;
                case Shape shape when shape.Fill is ImageBrush ib: extra = ib.ImageSource != null ? " src=" + ib.ImageSource : ""; break;
                case Border b when b.Background is ImageBrush ib2: extra = ib2.ImageSource != null ? " src=" + ib2.ImageSource : ""; break;
            }
            if (el is PivotItem pi && pi.Header != null) text = pi.Header.ToString();
            if (el is Page || el is UserControl) always = true;
            if (el is ButtonBase) always = true;
            if (el is Control c && !c.IsEnabled) extra += " [disabled]";
            var named = !string.IsNullOrEmpty(fe?.Name);
            var handlers = el.HandlerNames.Count > 0 ? " (" + string.Join(",", el.HandlerNames.Distinct()) + ")" : "";
            if (!named && string.IsNullOrEmpty(text) && handlers.Length == 0 && !always && extra.Length == 0) return null;
            return el.GetType().Name + (named ? " #" + fe.Name : "") + (text != null ? " " + Quote(text) : "") + extra + handlers;
        }

        /// <summary>Of the matching elements, those in the topmost layer: what is open on top covers what lies below.</summary>
        static List<UIElement> OnTop(IEnumerable<UIElement> matches)
        {
            int Layer(UIElement e)
            {
                for (var el = e; el != null; el = el.VisualParent)
                    if (_overlays.Contains(el)) return _overlays.IndexOf(el);
                return -1;
            }
            var layered = matches.Select(e => (e, layer: Layer(e))).ToList();
            if (layered.Count == 0) return new List<UIElement>();
            return layered.Where(m => m.layer == layered.Max(x => x.layer)).Select(m => m.e).ToList();
        }

        /// <summary>Finds a command's target: name, list[i], or a path of them joined by '/'; an unnamed element by its handler's name.</summary>
        static UIElement Find(string target)
        {
            if (string.IsNullOrEmpty(target)) throw new ShellError("no target");
            IEnumerable<UIElement> scope = Visible().Select(v => v.element).ToList();
            UIElement found = null;
            foreach (var segment in target.Split('/'))
            {
                var name = segment;
                int index = -1;
                var bracket = segment.IndexOf('[');
                if (bracket > 0 && segment.EndsWith("]"))
                {
                    name = segment.Substring(0, bracket);
                    if (!int.TryParse(segment.Substring(bracket + 1, segment.Length - bracket - 2), out index)) throw new ShellError("bad index in " + segment);
                }
                var matches = OnTop(scope.Where(e => (e as FrameworkElement)?.Name == name).Distinct());
                if (matches.Count == 0) matches = OnTop(scope.Where(e => string.IsNullOrEmpty((e as FrameworkElement)?.Name) && e.HandlerNames.Contains(name)).Distinct());
                if (matches.Count == 0) throw new ShellError($"no {name} on the screen");
                if (matches.Count > 1) throw new ShellError($"{name} is ambiguous ({matches.Count} on the screen)");
                found = matches[0];
                if (index >= 0)
                {
                    if (!(found is ItemsControl list)) throw new ShellError(name + " is not a list");
                    if (index >= list.Containers.Count) throw new ShellError($"{name} has no item {index}");
                    found = list.Containers[index];
                    if (found.Visibility == Visibility.Collapsed) throw new ShellError($"{segment} is not on the screen");
                }
                scope = Visible(found, 0).Select(v => v.element).Skip(1).ToList();
            }
            return found;
        }
    }
}
