using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using Vine.Models;
using Vine.Web;

namespace Vine.Services
{
    /// <summary>
    /// The service calls of the phone views (App.Api). Each hands on to the call the app already makes
    /// in FollowUnFollowModel, which asks for the signed-in user (AuthUserHelper.Data), and reads
    /// the users out of its answer.
    /// </summary>
    public class VineApi
    {
        FollowUnFollowModel FUM = new FollowUnFollowModel();

        /// <summary>
        /// The users the contacts match, sent as FindFriends sends them: the contacts as a JSON list
        /// and the device's two-letter region.
        /// </summary>
        public async Task<ApiResult<VineUserModel>> GetUserContacts(long userId, List<VineContactModel> contacts)
        {
            MemoryStream ms = new MemoryStream();
            new DataContractJsonSerializer(typeof(List<VineContactModel>)).WriteObject(ms, contacts);
            StringContent contentdata = new StringContent(Encoding.UTF8.GetString(ms.ToArray()), Encoding.UTF8, "application/x-www-form-urlencoded");
            contentdata.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            StringContent contentlocation = new StringContent(System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName, Encoding.UTF8, "application/x-www-form-urlencoded");
            HttpResponseMessage response = await FUM.GetSuggestedContacts(contentdata, contentlocation);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                return new ApiResult<VineUserModel> { HasError = true };
            FindRootObject obj = (FindRootObject)Read(typeof(FindRootObject), await response.Content.ReadAsStringAsync());
            return Result(obj.data.Select(d => new VineUserModel { UserId = d.userId, Username = d.username }));
        }

        /// <summary>
        /// The Twitter friends who are users here, found with the stored Twitter tokens.
        /// </summary>
        public async Task<ApiResult<VineUserModel>> GetTwitterFriends(long userId)
        {
            HttpResponseMessage response = await FUM.GetTwitterContacts(AuthUserHelper.Data.twit_token, AuthUserHelper.Data.twit_secret);
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
                return new ApiResult<VineUserModel> { HasError = true };
            FindFriendRootObject obj = (FindFriendRootObject)Read(typeof(FindFriendRootObject), await response.Content.ReadAsStringAsync());
            return Result(obj.data.Select(d => new VineUserModel { UserId = d.userId, Username = d.username }));
        }

        private static object Read(System.Type type, string json)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return new DataContractJsonSerializer(type).ReadObject(ms);
            }
        }

        private static ApiResult<VineUserModel> Result(IEnumerable<VineUserModel> users)
        {
            return new ApiResult<VineUserModel> { Model = new ApiModel<VineUserModel> { Data = users.ToList() } };
        }
    }
}
