// Stand-in for the Windows Runtime's Windows.Networking.BackgroundTransfer and Windows.Networking.Connectivity.
// Downloads are real HTTP downloads into the target file, which the shell waits for.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage;
using WinRT.Host;

namespace Windows.Networking.BackgroundTransfer
{
    public sealed class BackgroundDownloader
    {
        public BackgroundDownloader() { }
        public DownloadOperation CreateDownload(Uri uri, IStorageFile resultFile) => new DownloadOperation(uri, resultFile);
    }

    public sealed class DownloadOperation
    {
        static readonly HttpClient Http = new HttpClient();

        internal DownloadOperation(Uri uri, IStorageFile resultFile)
        {
            RequestedUri = uri ?? throw new ArgumentNullException(nameof(uri));
            ResultFile = resultFile ?? throw new ArgumentNullException(nameof(resultFile));
        }

        public Uri RequestedUri { get; }
        public IStorageFile ResultFile { get; }

        /// <summary>Downloads into the result file (replacing its content); an HTTP error status fails the operation.</summary>
        public IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> StartAsync() => new AsyncOperation<DownloadOperation>(Host.Track(Download()));

        async Task<DownloadOperation> Download()
        {
            using var response = await Http.GetAsync(RequestedUri, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            using (var target = new FileStream(ResultFile.Path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete))
                await response.Content.CopyToAsync(target).ConfigureAwait(false);
            return this;
        }
    }
}

namespace Windows.Networking.Connectivity
{
    /// <summary>The app's files name this namespace (using directives) but call nothing in it.</summary>
    public static class NetworkInformation { }
}
