// Stand-in for the Windows Runtime's Windows.UI.StartScreen (secondary tiles pinned to Start).
// Pinning needs no confirmation here: it records the tile in APP_DATA/secondarytiles.json and prints `pin: <tileId>`;
// unpinning removes it and prints `unpin: <tileId>`.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using Windows.Foundation;
using Windows.UI.Popups;
using WinRT.Host;
using WinRT.Services;

namespace Windows.UI.StartScreen
{
    /// <summary>
    /// Only two of the real enumeration's tile sizes are defined here.
    /// </summary>
    public enum TileSize { Default = 0, Square150x150 = 3 }

    /// <summary>
    /// Only the two logo properties of the real visual elements are kept. Background colour, name
    /// display and the other logo sizes are not represented.
    /// </summary>
    public sealed class SecondaryTileVisualElements
    {
        internal SecondaryTileVisualElements() { }
        public Uri Square150x150Logo { get; set; }
        public Uri Wide310x150Logo { get; set; }
    }

    public sealed class SecondaryTile
    {
        static readonly object Gate = new object();
        static string FilePath => Host.DataPath("secondarytiles.json");

        public SecondaryTile(string tileId) { TileId = tileId; }

        /// <summary>
        /// desiredSize is ignored and no property keeps it, whereas the real tile takes it as the
        /// size to pin at.
        /// </summary>
        public SecondaryTile(string tileId, string displayName, string arguments, Uri square150x150Logo, TileSize desiredSize)
        {
            TileId = tileId; DisplayName = displayName; Arguments = arguments;
            VisualElements.Square150x150Logo = square150x150Logo;
        }

        public string TileId { get; set; }
        public string DisplayName { get; set; }
        public string Arguments { get; set; }
        public SecondaryTileVisualElements VisualElements { get; } = new SecondaryTileVisualElements();

        /// <summary>True while a tile with that id is pinned.</summary>
        public static bool Exists(string tileId) => Load().Any(t => t.TileId == tileId);

        /// <summary>Pins the tile (id, name, arguments and square logo are required, as for the real one); answers true.</summary>
        public IAsyncOperation<bool> RequestCreateAsync() => Op.Value(() =>
        {
            if (string.IsNullOrEmpty(TileId) || string.IsNullOrEmpty(DisplayName) || string.IsNullOrEmpty(Arguments) || VisualElements.Square150x150Logo == null)
                throw new ArgumentException("A secondary tile needs TileId, DisplayName, Arguments and a Square150x150Logo.");
            lock (Gate)
            {
                var all = Load();
                all.RemoveAll(t => t.TileId == TileId);
                all.Add(this);
                Save(all);
            }
            Host.Print("pin: " + TileId);
            return true;
        });

        /// <summary>
        /// The selection rectangle and placement are ignored. The real call uses them to position
        /// the pin confirmation, which this stub never shows.
        /// </summary>
        public IAsyncOperation<bool> RequestCreateForSelectionAsync(Rect selection, Placement preferredPlacement) => RequestCreateAsync();

        /// <summary>Unpins the tile; answers false when it is not pinned.</summary>
        public IAsyncOperation<bool> RequestDeleteAsync() => Op.Value(() =>
        {
            lock (Gate)
            {
                var all = Load();
                if (all.RemoveAll(t => t.TileId == TileId) == 0) return false;
                Save(all);
            }
            Host.Print("unpin: " + TileId);
            return true;
        });

        /// <summary>
        /// As with pinning, selection and placement are ignored, and no confirmation appears before
        /// the tile is unpinned.
        /// </summary>
        public IAsyncOperation<bool> RequestDeleteForSelectionAsync(Rect selection, Placement preferredPlacement) => RequestDeleteAsync();

        static List<SecondaryTile> Load()
        {
            lock (Gate)
            {
                if (!File.Exists(FilePath)) return new List<SecondaryTile>();
                using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
                return doc.RootElement.EnumerateArray().Select(e =>
                {
                    var tile = new SecondaryTile(e.GetProperty("tileId").GetString()) { DisplayName = Text(e, "displayName"), Arguments = Text(e, "arguments") };
                    tile.VisualElements.Square150x150Logo = Link(e, "square150x150Logo");
                    tile.VisualElements.Wide310x150Logo = Link(e, "wide310x150Logo");
                    return tile;
                }).ToList();
            }
        }

        static string Text(JsonElement e, string name) => e.TryGetProperty(name, out var v) ? v.GetString() : null;
        static Uri Link(JsonElement e, string name) => Text(e, name) is string s ? new Uri(s, UriKind.RelativeOrAbsolute) : null;

        static void Save(List<SecondaryTile> all) =>
            Op.WriteAllTextAtomic(FilePath, JsonSerializer.Serialize(all.Select(t => new
            {
                tileId = t.TileId,
                displayName = t.DisplayName,
                arguments = t.Arguments,
                square150x150Logo = t.VisualElements.Square150x150Logo?.OriginalString,
                wide310x150Logo = t.VisualElements.Wide310x150Logo?.OriginalString,
            }), new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
    }
}
