// Stand-in for the Windows Runtime's Windows.UI.Notifications (live tile, badge) and Windows.Data.Xml.Dom (tile XML).
// Each update prints one line; the XML is System.Xml underneath.
//
// Lines printed:  tile: <app|tileId> text="..." ... image="..." ...   tile cleared   tile cleared: <tileId>   badge cleared
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Windows.Data.Xml.Dom;
using Windows.UI.StartScreen;
using WinRT.Host;
using WinRT.Services;
using X = System.Xml;

namespace Windows.Data.Xml.Dom
{
    /// <summary>
    /// This node interface has only AppendChild. The Windows DOM node interface also reads and
    /// edits names, values, attributes and children.
    /// </summary>
    public interface IXmlNode
    {
        IXmlNode AppendChild(IXmlNode newChild);
    }

    public sealed class XmlDocument : IXmlNode
    {
        internal XmlDocument(X.XmlDocument document) { Node = document; }
        internal X.XmlDocument Node { get; }

        public XmlText CreateTextNode(string data) => new XmlText(Node.CreateTextNode(data));
        public XmlNodeList GetElementsByTagName(string tagName) => new XmlNodeList(Node.GetElementsByTagName(tagName));
        public IXmlNode AppendChild(IXmlNode newChild) => XmlNodes.Append(Node, newChild);
    }

    public sealed class XmlElement : IXmlNode
    {
        internal XmlElement(X.XmlElement element) { Node = element; }
        internal X.XmlElement Node { get; }

        public void SetAttribute(string attributeName, string attributeValue) => Node.SetAttribute(attributeName, attributeValue);
        public IXmlNode AppendChild(IXmlNode newChild) => XmlNodes.Append(Node, newChild);
    }

    public sealed class XmlText : IXmlNode
    {
        internal XmlText(X.XmlText text) { Node = text; }
        internal X.XmlText Node { get; }

        public IXmlNode AppendChild(IXmlNode newChild) => XmlNodes.Append(Node, newChild);
    }

    public sealed class XmlNodeList : IReadOnlyList<IXmlNode>
    {
        readonly List<IXmlNode> _items;
        internal XmlNodeList(X.XmlNodeList nodes) { _items = nodes.Cast<X.XmlNode>().Select(XmlNodes.Wrap).ToList(); }

        public uint Length => (uint)_items.Count;
        public int Count => _items.Count;
        public IXmlNode this[int index] => _items[index];
        public IEnumerator<IXmlNode> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace WinRT.Services
{
    /// <summary>Maps between the stand-in DOM nodes and System.Xml nodes.</summary>
    internal static class XmlNodes
    {
        /// <summary>
        /// Any node other than an element, text or document throws here. The Windows DOM has types
        /// for comments, attributes and the other node kinds.
        /// </summary>
        public static IXmlNode Wrap(X.XmlNode node) => node switch
        {
            X.XmlElement e => new XmlElement(e),
            X.XmlText t => new XmlText(t),
            X.XmlDocument d => new XmlDocument(d),
            _ => throw new NotSupportedException("XML node type not in the stand-in: " + node.NodeType),
        };

        public static X.XmlNode Unwrap(IXmlNode node) => node switch
        {
            XmlElement e => e.Node,
            XmlText t => t.Node,
            XmlDocument d => d.Node,
            _ => throw new ArgumentException("Not a stand-in XML node.", nameof(node)),
        };

        public static IXmlNode Append(X.XmlNode parent, IXmlNode child) => Wrap(parent.AppendChild(Unwrap(child)));
    }
}

namespace Windows.UI.Notifications
{
    /// <summary>
    /// Only one template is defined, while the real enumeration lists many. Code that names any
    /// other template will not compile against this stub.
    /// </summary>
    public enum TileTemplateType { TileSquare150x150PeekImageAndText01 = 6 }

    public sealed class TileNotification
    {
        public TileNotification(XmlDocument content) { Content = content ?? throw new ArgumentNullException(nameof(content)); }
        public XmlDocument Content { get; }
    }

    public static class TileUpdateManager
    {
        public static TileUpdater CreateTileUpdaterForApplication() => new TileUpdater(null);

        /// <summary>Throws when no secondary tile with that id is pinned, as the real one does.</summary>
        public static TileUpdater CreateTileUpdaterForSecondaryTile(string tileId)
        {
            if (!SecondaryTile.Exists(tileId)) throw Op.NotFound("secondary tile " + tileId);
            return new TileUpdater(tileId);
        }

        /// <summary>The template's XML, with empty text and image elements for the app to fill.</summary>
        public static XmlDocument GetTemplateContent(TileTemplateType type)
        {
            var body = type switch
            {
                TileTemplateType.TileSquare150x150PeekImageAndText01 =>
                    "<image id=\"1\" src=\"\"/><text id=\"1\"></text><text id=\"2\"></text><text id=\"3\"></text><text id=\"4\"></text>",
                _ => throw new ArgumentException("Unknown tile template: " + type, nameof(type)),
            };
            var doc = new X.XmlDocument();
            doc.LoadXml("<tile><visual version=\"2\"><binding template=\"" + type + "\">" + body + "</binding></visual></tile>");
            return new XmlDocument(doc);
        }
    }

    public sealed class TileUpdater
    {
        readonly string _tileId;
        internal TileUpdater(string tileId) { _tileId = tileId; }

        /// <summary>Prints `tile: &lt;app|tileId&gt;` with the notification's non-empty texts and images.</summary>
        public void Update(TileNotification notification)
        {
            var doc = notification.Content.Node;
            var parts = new List<string> { "tile: " + (_tileId ?? "app") };
            foreach (X.XmlElement e in doc.SelectNodes("//text"))
                if (e.InnerText.Length > 0) parts.Add("text=\"" + Op.OneLine(e.InnerText) + "\"");
            foreach (X.XmlElement e in doc.SelectNodes("//image"))
                if (e.GetAttribute("src").Length > 0) parts.Add("image=\"" + e.GetAttribute("src") + "\"");
            Host.Print(string.Join(" ", parts));
        }

        public void Clear() => Host.Print(_tileId == null ? "tile cleared" : "tile cleared: " + _tileId);
    }

    public static class BadgeUpdateManager
    {
        public static BadgeUpdater CreateBadgeUpdaterForApplication() => new BadgeUpdater();
    }

    public sealed class BadgeUpdater
    {
        internal BadgeUpdater() { }
        public void Clear() => Host.Print("badge cleared");
    }
}
