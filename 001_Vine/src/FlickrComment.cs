/*
 * Fetches one page of comment records from a JSON web endpoint, formats their timestamps for
 * display and wraps them for a paged consumer. GetPage maps the page index, sends an authenticated
 * GET and deserializes the body into CommentRootObject. For each record it parses the created
 * string, passes the result through MDM.GetCommentDate, stores that in created_time_display and
 * adds the record to a collection. The collection is cleared on each call and handed to a
 * FlickrCommentResponse, so all responses from one instance share it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using Vine.Models;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Linq;

namespace Vine
{
	public class FlickrComment : IPagedSource<CommentRecord>
	{
		/// <summary>
		/// GetPage calls this with pageIndex - 1, so the page sent is pageIndex itself: pageIndex 1
		/// becomes 0 and then page=1.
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
		/// Uppercases the first char after each space and lowercases the rest, so "gOOD dAY" yields
		/// "Good Day".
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
		/// Cleared at the start of each GetPage and handed out by reference in every response.
		/// </summary>
		private ObservableCollection<CommentRecord> items = new ObservableCollection<CommentRecord>();

		private MediaDataModel MDM = new MediaDataModel();

		public async Task<IPagedResponse<CommentRecord>> GetPage(string query, int pageIndex, int pageSize)
		{
			try
			{
				items.Clear();
				int virtualcount = 0;
				var page = GetPageIndex(pageIndex - 1);

				HttpClient hc = new HttpClient();
				// The query argument is the base URL, with page and size appended as a query
				// string.
				HttpRequestMessage hrm = new HttpRequestMessage(HttpMethod.Get, new Uri(query + "?page=" + page + "&size=" + pageSize));
				hrm.Headers.Add("User-Agent", "winphone/1.0");
				hrm.Headers.Add("X-Vine_Client", "winphone/1.0");
				// The signed-in user's session key is attached to each request.
				hrm.Headers.Add("vine-session-id", AuthUserHelper.Data.session_key);
				HttpResponseMessage hrp = await hc.SendAsync(hrm);

				string content = await hrp.Content.ReadAsStringAsync();
				var data = Encoding.UTF8.GetBytes(content);

				MemoryStream ms = new MemoryStream(data);
				DataContractJsonSerializer jsonDeserializer = new DataContractJsonSerializer(typeof(CommentRootObject));

				CommentRootObject root = (CommentRootObject)jsonDeserializer.ReadObject(ms);
				if (root != null && root.data != null && root.data.records != null)
				{
					var ascending = root.data.records.OrderBy(x => x.created);

					// Records are added in the order the server returned them.
					foreach (var rec in root.data.records)
					{
						// DateTime.Parse throws on a created value it cannot read, which sends the
						// whole call to the catch and discards the page.
						rec.created_time_display = MDM.GetCommentDate(DateTime.Parse(rec.created));
						items.Add(rec);
					}
					// With 25 records the count is 1000, which lets the consumer request another
					// page. With 7 records it is 0, which marks the end.
					if (items.Count >= 20)
						virtualcount = 1000;
					else
						virtualcount = 0;
				}
				else
				{
					virtualcount = 0;
				}
				return new FlickrCommentResponse(items, virtualcount);
			}
			catch (Exception ex)
			{
				ex.ToString();
				// A failed request, read, parse or date conversion returns null.
				return null;
			}
		}
	}

	public class FlickrCommentResponse : IPagedResponse<CommentRecord>
	{
		public FlickrCommentResponse(ObservableCollection<CommentRecord> items, int virtualCount)
		{
			Items = items;
			VirtualCount = virtualCount;
		}

		public int VirtualCount
		{
			get;
			private set;
		}

		public ObservableCollection<CommentRecord> Items
		{
			get;
			private set;
		}
	}
}
