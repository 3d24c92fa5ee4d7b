/*
 * Fetches one page of follow records from a JSON web endpoint and wraps them for a paged consumer.
 * GetPage turns the requested page index into a query string and sends an authenticated GET. It
 * deserializes the body into FollowRootObject and copies its records into a collection that it
 * hands to a FlickrFollowingResponse along with a rough virtual count. That collection is cleared
 * and refilled on every call, so all responses from one instance share it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Imaging;
using Vine.Models;

namespace Vine.Classes
{
	public class FlickrFollowing : IPagedSource<FollowRecord>
	{
		/// <summary>
		/// Adds one to the given number. GetPage passes pageIndex - 1, so the page sent to the
		/// server equals pageIndex: 3 becomes 2 and then 3 again.
		/// </summary>
		public int GetPageIndex(int pagenumber)
		{
			try
			{
				return pagenumber + 1;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Yields the string with the first char after each space uppercased and every other char
		/// lowercased, so "hELLO wORLD" gives "Hello World".
		/// </summary>
		IEnumerable<char> CharsToTitleCase(string s)
		{
			// set at the start of each word, cleared after its first char
			bool newWord = true;

			// for each char c in the string s
			foreach (char c in s)
			{
				// first char of a word becomes uppercase
				if (newWord)
				{
					yield return char.ToUpper(c);
					newWord = false;
				}

				// every other char becomes lowercase
				else
					yield return char.ToLower(c);

				// a space starts a new word
				if (c == ' ')
					newWord = true;
			}
		}

		/// <summary>
		/// The same instance is reused by every GetPage call and passed by reference into each
		/// response.
		/// </summary>
		private ObservableCollection<FollowRecord> items = new ObservableCollection<FollowRecord>();

		public async Task<IPagedResponse<FollowRecord>> GetPage(string query, int pageIndex, int pageSize)
		{
			try
			{
				items.Clear();
				int virtualcount = 0;
				var page = GetPageIndex(pageIndex - 1);

				HttpClient hc = new HttpClient();
				// The query argument serves as the base URL, with page and size appended as a
				// query string.
				HttpRequestMessage hrm = new HttpRequestMessage(HttpMethod.Get, new Uri(query + "?page=" + page + "&size=" + pageSize));
				hrm.Headers.Add("User-Agent", "winphone/1.0");
				hrm.Headers.Add("X-Vine_Client", "winphone/1.0");
				// The signed-in user's session key goes with every request.
				hrm.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
				HttpResponseMessage hrp = await hc.SendAsync(hrm);

				string content = await hrp.Content.ReadAsStringAsync();
				var data = Encoding.UTF8.GetBytes(content);

				MemoryStream ms = new MemoryStream(data);
				DataContractJsonSerializer jsonDeserializer = new DataContractJsonSerializer(typeof(FollowRootObject));

				FollowRootObject root = (FollowRootObject)jsonDeserializer.ReadObject(ms);
				if (root != null && root.data != null && root.data.records != null)
				{
					foreach (var rec in root.data.records)
					{
						items.Add(rec);
					}
					// A page of 20 or more records reports 1000 so the consumer keeps asking for
					// more pages, while a shorter or empty page reports 0.
					if (items.Count >= 20)
						virtualcount = 1000;
					else
						virtualcount = 0;
				}
				else
				{
					virtualcount = 0;
				}
				return new FlickrFollowingResponse(items, virtualcount);
			}
			catch (Exception ex)
			{
				ex.ToString();
				// Any failure in the request, the read or the parsing ends here with null instead
				// of a response.
				return null;
			}
		}
	}

	public class FlickrFollowingResponse : IPagedResponse<FollowRecord>
	{
		public FlickrFollowingResponse(ObservableCollection<FollowRecord> items, int virtualCount)
		{
			Items = items;
			VirtualCount = virtualCount;
		}

		public int VirtualCount
		{
			get;
			private set;
		}

		public ObservableCollection<FollowRecord> Items
		{
			get;
			private set;
		}
	}

}
