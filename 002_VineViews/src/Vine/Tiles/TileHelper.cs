using System;
using System.Threading.Tasks;
using Windows.UI.StartScreen;

namespace Vine.Tiles
{
    /// <summary>
    /// The kinds of secondary tile the app pins; a tile's id and its launch arguments are the kind's name.
    /// </summary>
    public enum SecondaryTileType
    {
        CapturePage
    }

    /// <summary>
    /// Pins and unpins the app's secondary tiles.
    /// </summary>
    public static class TileHelper
    {
        /// <summary>
        /// Pins a tile that opens the capture page (its arguments are its id, see Splash.LoadSecondaryTile).
        /// </summary>
        public static async Task CreateCapturePageTile(string tileId)
        {
            var tile = new SecondaryTile(tileId, "Vine capture", tileId, new Uri("ms-appx:///Assets/Logo.png"), TileSize.Square150x150);
            await tile.RequestCreateAsync();
        }

        public static async Task DeleteSecondaryTile(string tileId)
        {
            await new SecondaryTile(tileId).RequestDeleteAsync();
        }
    }
}
