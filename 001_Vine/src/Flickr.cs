/*
 * Fetches one page of posts from a service URL for a paged list and turns the JSON reply into
 * MediaDataItem objects ready for display. GetPage builds the request with page and size
 * parameters and the stored session key, deserializes the body into MediaDataRootObject, fills
 * each record's like-count, date and like-marker fields, and on pages 1 and 2 mixes in fixed
 * banner items. The result goes back in a FlickrResponse with a virtual count. Every call clears
 * and refills the single VideoTemp collection, so an earlier response's Items changes with the
 * next call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Windows.UI.Xaml;
using Vine.Models;

namespace Vine
{
    public class Flickr : IPagedSource<MediaDataItem>
    {
        /// <summary>
        /// Shared by every GetPage call and handed to the response as is, not copied.
        /// </summary>
        ObservableCollection<MediaDataItem> VideoTemp = new ObservableCollection<MediaDataItem>();
        private MediaDataModel MDM = new MediaDataModel();

        public Flickr()
        {

        }
    
        /// <summary>
        /// Adds one to turn an index into the page number sent to the service; GetPage passes
        /// pageIndex - 1, so pageIndex 1 is sent as page 1.
        /// </summary>
        public int GetPageIndex(int pagenumber)
        {
            try
            {
                return pagenumber + 1;
            }catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Upper-cases the first character and each one after a space and lower-cases the rest, so
        /// "hELLO wORLD" yields "Hello World".
        /// </summary>
        IEnumerable<char> CharsToTitleCase(string s)
        {
            bool newWord = true;
            foreach (char c in s)
            {
                if (newWord) { yield return Char.ToUpper(c); newWord = false; }
                else yield return Char.ToLower(c);
                if (c == ' ') newWord = true;
            }
        }

        /// <summary>
        /// Returns the items for pageIndex, or null when any step throws, such as a network, URL or
        /// JSON error.
        /// </summary>
        public async Task<IPagedResponse<MediaDataItem>> GetPage(string query, int pageIndex, int pageSize)
        {
            try
            {
                VideoTemp.Clear();
                int virtualCount = 0;
                int page = GetPageIndex(pageIndex - 1);

                HttpClient httpClient = new HttpClient();

                // With pageIndex 2 and pageSize 20 this gives query + "?page=2&size=20"; query
                // must be absolute, since a relative one makes the Uri constructor throw and the
                // method return null.
                Uri requestUri = new Uri(query + "?page=" + page + "&size=" + pageSize);

                //Send the GET request
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, requestUri);

                request.Headers.Add("User-Agent", "NativeHost");
                request.Headers.Add("X-Vine_Client", App.X_Vine_Client);
                request.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);

                var httpResponse = await httpClient.SendAsync(request);
                var httpResponseBody = await httpResponse.Content.ReadAsStringAsync();

                // The body string is turned back into UTF-8 bytes because
                // DataContractJsonSerializer reads from a stream.
                var data = Encoding.UTF8.GetBytes(httpResponseBody);
   
                MemoryStream stream1 = new MemoryStream(data);
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(MediaDataRootObject));
                MediaDataRootObject MediaFC = (MediaDataRootObject)ser.ReadObject(stream1);

                // A null root, data or records object skips the loop and yields an empty page with
                // virtual count 0.
                if(MediaFC!=null)
                {
                    if(MediaFC.data!=null)
                    {
                        if (MediaFC.data.records != null)
                        {
                            foreach (var entry in MediaFC.data.records)
                            {
                                // Adds group separators, so 1234 likes gives "1,234"; with no
                                // likes object the text is "0".
                                entry.final_like_count = entry.likes != null ? entry.likes.count.ToString("#,##") : "0";
                                // An unparsable created value throws here and the whole page comes
                                // back null.
                                entry.created_time_display = MDM.GetDate(DateTime.Parse(entry.created));
                                if(entry.liked==1)
                                {
                                    entry.is_like_visible = Visibility.Visible;
                                }
                                else
                                {
                                    entry.is_like_visible = Visibility.Collapsed;
                                }
                                // The banner checks run before each record is added, so on pages 1
                                // and 2 banners land at index 3 and index 11: records 1–3, banner,
                                // records 4–10, banner, then record 11 on. Four records are needed
                                // for the first banner and eleven for the second; other pages get
                                // none.
                                if (pageIndex == 1)
                                {
                                    if (VideoTemp.Count == 3)
                                    {
                                        var videoItem = new MediaDataItem
                                        {
                                            postId="AD1",
                                            avatarUrl="ms-appx:///Images/Logo150.png",
                                            ad_image="ms-appx:///Images/Banner_InPic.jpg"
                                        };
                                        VideoTemp.Add(videoItem);
                                    }else if (VideoTemp.Count == 11)
                                    {
                                        var videoItem = new MediaDataItem
                                        {
                                            postId = "AD2",
                                            avatarUrl = "ms-appx:///Images/Logo150.png",
                                            ad_image = "ms-appx:///Images/Banner_PT.jpg"
                                        };
                                        VideoTemp.Add(videoItem);
                                    }
                                }
                                else if (pageIndex == 2)
                                {
                                    if (VideoTemp.Count == 3)
                                    {
                                        var videoItem = new MediaDataItem
                                        {
                                            postId = "AD3",
                                            avatarUrl = "ms-appx:///Images/Logo150.png",
                                            ad_image = "ms-appx:///Images/Banner_InPic.jpg"
                                        };
                                        VideoTemp.Add(videoItem);
                                    }
                                    else if (VideoTemp.Count == 11)
                                    {
                                        var videoItem = new MediaDataItem
                                        {
                                            postId = "AD4",
                                            avatarUrl = "ms-appx:///Images/Logo150.png",
                                            ad_image = "ms-appx:///Images/Banner_PT.jpg"
                                        };
                                        VideoTemp.Add(videoItem);
                                    }
                                }
                                VideoTemp.Add(entry);
                            }
                            // Banners count toward the 20: 18 records on page 1 make 20 items and
                            // report 1000, while 18 records on page 3 report 0.
                            if (VideoTemp.Count >= 20)
                            {
                                virtualCount = 1000;
                            }
                            else
                            {
                                virtualCount = 0;
                            }
                        }else
                            virtualCount = 0;
                    }
                    else
                        virtualCount = 0;
                }
                else
                    virtualCount = 0;

                return new FlickrResponse(VideoTemp, virtualCount);
            }catch(Exception ex)
            {
                ex.ToString();
                return null;
            }
           
        }
    }
}
