#pragma warning disable 108

namespace Vine.Vine_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private Windows.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForName(string typeName)
        {
            global::Windows.UI.Xaml.Markup.IXamlType itype;
            global::Windows.UI.Xaml.Markup.IXamlType candidateType = null;
            global::Windows.UI.Xaml.Markup.IXamlType returnType = null;
            foreach (var provider in OtherProviders)
            {
                itype = provider.GetXamlType(typeName);
                if(itype == null) continue;
                if(itype.IsConstructible) 
                {
                    returnType = itype;
                    break;
                }
                candidateType = itype;
            }
            if (returnType == null)
                returnType = candidateType;
            return returnType;
        }
        
        private Windows.UI.Xaml.Markup.IXamlType CheckOtherMetadataProvidersForType(global::System.Type type)
        {
            global::Windows.UI.Xaml.Markup.IXamlType itype;
            global::Windows.UI.Xaml.Markup.IXamlType candidateType = null;
            global::Windows.UI.Xaml.Markup.IXamlType returnType = null;
            
            foreach (var provider in OtherProviders)
            {
                itype = provider.GetXamlType(type);
                if(itype == null) continue;
                if(itype.IsConstructible) 
                {
                    returnType = itype;
                    break;
                }
                candidateType = itype;
            }
            if (returnType == null)
                returnType = candidateType;
            return returnType;
       }
    
        #region Property Getters/Setters
    
        private object get_0_AdControl_ApplicationId(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.ApplicationId;
        }
        
    
        private void set_0_AdControl_ApplicationId(object instance, object Value)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            that.ApplicationId = (string)Value;
        }
        
    
        private object get_1_AdControl_AdUnitId(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.AdUnitId;
        }
        
    
        private void set_1_AdControl_AdUnitId(object instance, object Value)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            that.AdUnitId = (string)Value;
        }
        
    
        private object get_2_AdControl_Latitude(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.Latitude;
        }
        
    
        private void set_2_AdControl_Latitude(object instance, object Value)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            that.Latitude = (double)Value;
        }
        
    
        private object get_3_AdControl_Longitude(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.Longitude;
        }
        
    
        private void set_3_AdControl_Longitude(object instance, object Value)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            that.Longitude = (double)Value;
        }
        
    
        private object get_4_AdControl_IsEngaged(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.IsEngaged;
        }
        
    
        private object get_5_AdControl_IsAutoRefreshEnabled(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.IsAutoRefreshEnabled;
        }
        
    
        private void set_5_AdControl_IsAutoRefreshEnabled(object instance, object Value)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            that.IsAutoRefreshEnabled = (bool)Value;
        }
        
    
        private object get_6_AdControl_IsSuspended(object instance)
        {
            var that = (global::Microsoft.Advertising.WinRT.UI.AdControl)instance;
            return that.IsSuspended;
        }
        
    
        private object get_7_Tilt_IsTiltEnabled(object instance)
        {
            var that = (global::Windows.UI.Xaml.DependencyObject)instance;
            return global::Callisto.Effects.Tilt.GetIsTiltEnabled(that);
        }
        
    
        private void set_7_Tilt_IsTiltEnabled(object instance, object Value)
        {
            var that = (global::Windows.UI.Xaml.DependencyObject)instance;
            global::Callisto.Effects.Tilt.SetIsTiltEnabled(that, (bool)Value);
        }
        
    
        private object get_8_Tilt_SuppressTilt(object instance)
        {
            var that = (global::Windows.UI.Xaml.DependencyObject)instance;
            return global::Callisto.Effects.Tilt.GetSuppressTilt(that);
        }
        
    
        private void set_8_Tilt_SuppressTilt(object instance, object Value)
        {
            var that = (global::Windows.UI.Xaml.DependencyObject)instance;
            global::Callisto.Effects.Tilt.SetSuppressTilt(that, (bool)Value);
        }
        
    
        private object get_9_AuthorPage_FeedList(object instance)
        {
            var that = (global::Vine.AuthorPage)instance;
            return that.FeedList;
        }
        
    
        private void set_9_AuthorPage_FeedList(object instance, object Value)
        {
            var that = (global::Vine.AuthorPage)instance;
            that.FeedList = (global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)Value;
        }
        
    
        private object get_10_MediaDataItem_foursquareVenueId(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.foursquareVenueId;
        }
        
    
        private void set_10_MediaDataItem_foursquareVenueId(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.foursquareVenueId = (string)Value;
        }
        
    
        private object get_11_MediaDataItem_userId(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.userId;
        }
        
    
        private void set_11_MediaDataItem_userId(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.userId = (string)Value;
        }
        
    
        private object get_12_MediaDataItem_private1(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.private1;
        }
        
    
        private void set_12_MediaDataItem_private1(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.private1 = (int)Value;
        }
        
    
        private object get_13_MediaDataItem_promoted(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.promoted;
        }
        
    
        private void set_13_MediaDataItem_promoted(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.promoted = (int)Value;
        }
        
    
        private object get_14_MediaDataItem_likes(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.likes;
        }
        
    
        private void set_14_MediaDataItem_likes(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.likes = (global::Vine.Models.Likes)Value;
        }
        
    
        private object get_15_MediaDataItem_thumbnailUrl(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.thumbnailUrl;
        }
        
    
        private void set_15_MediaDataItem_thumbnailUrl(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.thumbnailUrl = (string)Value;
        }
        
    
        private object get_16_MediaDataItem_explicitContent(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.explicitContent;
        }
        
    
        private void set_16_MediaDataItem_explicitContent(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.explicitContent = (int)Value;
        }
        
    
        private object get_17_MediaDataItem_repost(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.repost;
        }
        
    
        private void set_17_MediaDataItem_repost(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.repost = (global::Vine.Models.Repost)Value;
        }
        
    
        private object get_18_MediaDataItem_verified(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.verified;
        }
        
    
        private void set_18_MediaDataItem_verified(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.verified = (int)Value;
        }
        
    
        private object get_19_MediaDataItem_avatarUrl(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.avatarUrl;
        }
        
    
        private void set_19_MediaDataItem_avatarUrl(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.avatarUrl = (string)Value;
        }
        
    
        private object get_20_MediaDataItem_comments(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.comments;
        }
        
    
        private void set_20_MediaDataItem_comments(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.comments = (global::Vine.Models.Comments)Value;
        }
        
    
        private object get_21_MediaDataItem_entities(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.entities;
        }
        
    
        private void set_21_MediaDataItem_entities(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.entities = (global::System.Collections.Generic.List<object>)Value;
        }
        
    
        private object get_22_MediaDataItem_videoLowURL(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.videoLowURL;
        }
        
    
        private void set_22_MediaDataItem_videoLowURL(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.videoLowURL = (string)Value;
        }
        
    
        private object get_23_MediaDataItem_username(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.username;
        }
        
    
        private void set_23_MediaDataItem_username(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.username = (string)Value;
        }
        
    
        private object get_24_MediaDataItem_description(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.description;
        }
        
    
        private void set_24_MediaDataItem_description(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.description = (string)Value;
        }
        
    
        private object get_25_MediaDataItem_tags(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.tags;
        }
        
    
        private void set_25_MediaDataItem_tags(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.tags = (global::System.Collections.Generic.List<object>)Value;
        }
        
    
        private object get_26_MediaDataItem_postId(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.postId;
        }
        
    
        private void set_26_MediaDataItem_postId(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.postId = (string)Value;
        }
        
    
        private object get_27_MediaDataItem_videoUrl(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.videoUrl;
        }
        
    
        private void set_27_MediaDataItem_videoUrl(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.videoUrl = (string)Value;
        }
        
    
        private object get_28_MediaDataItem_created(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.created;
        }
        
    
        private void set_28_MediaDataItem_created(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.created = (string)Value;
        }
        
    
        private object get_29_MediaDataItem_shareUrl(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.shareUrl;
        }
        
    
        private void set_29_MediaDataItem_shareUrl(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.shareUrl = (string)Value;
        }
        
    
        private object get_30_MediaDataItem_reposts(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.reposts;
        }
        
    
        private void set_30_MediaDataItem_reposts(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.reposts = (global::Vine.Models.Reposts)Value;
        }
        
    
        private object get_31_MediaDataItem_venueCategoryId(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueCategoryId;
        }
        
    
        private void set_31_MediaDataItem_venueCategoryId(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueCategoryId = (string)Value;
        }
        
    
        private object get_32_MediaDataItem_venueName(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueName;
        }
        
    
        private void set_32_MediaDataItem_venueName(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueName = (string)Value;
        }
        
    
        private object get_33_MediaDataItem_venueCategoryShortName(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueCategoryShortName;
        }
        
    
        private void set_33_MediaDataItem_venueCategoryShortName(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueCategoryShortName = (string)Value;
        }
        
    
        private object get_34_MediaDataItem_venueCountryCode(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueCountryCode;
        }
        
    
        private void set_34_MediaDataItem_venueCountryCode(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueCountryCode = (string)Value;
        }
        
    
        private object get_35_MediaDataItem_venueState(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueState;
        }
        
    
        private void set_35_MediaDataItem_venueState(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueState = (string)Value;
        }
        
    
        private object get_36_MediaDataItem_venueAddress(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueAddress;
        }
        
    
        private void set_36_MediaDataItem_venueAddress(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueAddress = (string)Value;
        }
        
    
        private object get_37_MediaDataItem_venueCategoryIconUrl(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueCategoryIconUrl;
        }
        
    
        private void set_37_MediaDataItem_venueCategoryIconUrl(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueCategoryIconUrl = (string)Value;
        }
        
    
        private object get_38_MediaDataItem_venueCity(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.venueCity;
        }
        
    
        private void set_38_MediaDataItem_venueCity(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.venueCity = (string)Value;
        }
        
    
        private object get_39_MediaDataItem_ad_image(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.ad_image;
        }
        
    
        private void set_39_MediaDataItem_ad_image(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.ad_image = (string)Value;
        }
        
    
        private object get_40_MediaDataItem_final_like_count(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.final_like_count;
        }
        
    
        private void set_40_MediaDataItem_final_like_count(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.final_like_count = (string)Value;
        }
        
    
        private object get_41_MediaDataItem_final_comment_count(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.final_comment_count;
        }
        
    
        private void set_41_MediaDataItem_final_comment_count(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.final_comment_count = (string)Value;
        }
        
    
        private object get_42_MediaDataItem_myRepostId(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.myRepostId;
        }
        
    
        private void set_42_MediaDataItem_myRepostId(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.myRepostId = (long)Value;
        }
        
    
        private object get_43_MediaDataItem_liked(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.liked;
        }
        
    
        private void set_43_MediaDataItem_liked(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.liked = (int)Value;
        }
        
    
        private object get_44_MediaDataItem_created_time_display(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.created_time_display;
        }
        
    
        private void set_44_MediaDataItem_created_time_display(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.created_time_display = (string)Value;
        }
        
    
        private object get_45_MediaDataItem_is_like_visible(object instance)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            return that.is_like_visible;
        }
        
    
        private void set_45_MediaDataItem_is_like_visible(object instance, object Value)
        {
            var that = (global::Vine.Models.MediaDataItem)instance;
            that.is_like_visible = (global::Windows.UI.Xaml.Visibility)Value;
        }
        
    
        private object get_46_ChannelPage_FeedList(object instance)
        {
            var that = (global::Vine.ChannelPage)instance;
            return that.FeedList;
        }
        
    
        private void set_46_ChannelPage_FeedList(object instance, object Value)
        {
            var that = (global::Vine.ChannelPage)instance;
            that.FeedList = (global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)Value;
        }
        
    
        private object get_47_FollowingPage_FollowingList(object instance)
        {
            var that = (global::Vine.FollowingPage)instance;
            return that.FollowingList;
        }
        
    
        private void set_47_FollowingPage_FollowingList(object instance, object Value)
        {
            var that = (global::Vine.FollowingPage)instance;
            that.FollowingList = (global::IncrementalSource<global::Vine.Classes.FlickrFollowing, global::Vine.FollowRecord>)Value;
        }
        
    
        private object get_48_FollowRecord_username(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.username;
        }
        
    
        private void set_48_FollowRecord_username(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.username = (string)Value;
        }
        
    
        private object get_49_FollowRecord_verified(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.verified;
        }
        
    
        private void set_49_FollowRecord_verified(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.verified = (int)Value;
        }
        
    
        private object get_50_FollowRecord_location(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.location;
        }
        
    
        private void set_50_FollowRecord_location(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.location = (string)Value;
        }
        
    
        private object get_51_FollowRecord_followRequested(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.followRequested;
        }
        
    
        private void set_51_FollowRecord_followRequested(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.followRequested = (int)Value;
        }
        
    
        private object get_52_FollowRecord_avatarUrl(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.avatarUrl;
        }
        
    
        private void set_52_FollowRecord_avatarUrl(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.avatarUrl = (string)Value;
        }
        
    
        private object get_53_FollowRecord_following(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.following;
        }
        
    
        private void set_53_FollowRecord_following(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.following = (int)Value;
        }
        
    
        private object get_54_FollowRecord_blocked(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.blocked;
        }
        
    
        private void set_54_FollowRecord_blocked(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.blocked = (int)Value;
        }
        
    
        private object get_55_FollowRecord_userId(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.userId;
        }
        
    
        private void set_55_FollowRecord_userId(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.userId = Value;
        }
        
    
        private object get_56_FollowRecord_user(object instance)
        {
            var that = (global::Vine.FollowRecord)instance;
            return that.user;
        }
        
    
        private void set_56_FollowRecord_user(object instance, object Value)
        {
            var that = (global::Vine.FollowRecord)instance;
            that.user = (global::Vine.FollowUser)Value;
        }
        
    
        private object get_57_FollowingPage_FollowersList(object instance)
        {
            var that = (global::Vine.FollowingPage)instance;
            return that.FollowersList;
        }
        
    
        private void set_57_FollowingPage_FollowersList(object instance, object Value)
        {
            var that = (global::Vine.FollowingPage)instance;
            that.FollowersList = (global::IncrementalSource<global::Vine.Classes.FlickrFollowing, global::Vine.FollowRecord>)Value;
        }
        
    
        private object get_58_Home_TimeLineList(object instance)
        {
            var that = (global::Vine.Home)instance;
            return that.TimeLineList;
        }
        
    
        private void set_58_Home_TimeLineList(object instance, object Value)
        {
            var that = (global::Vine.Home)instance;
            that.TimeLineList = (global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)Value;
        }
        
    
        private object get_59_Home_PopularList(object instance)
        {
            var that = (global::Vine.Home)instance;
            return that.PopularList;
        }
        
    
        private void set_59_Home_PopularList(object instance, object Value)
        {
            var that = (global::Vine.Home)instance;
            that.PopularList = (global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)Value;
        }
        
    
        private object get_60_CustomDialog_IsOpen(object instance)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            return that.IsOpen;
        }
        
    
        private void set_60_CustomDialog_IsOpen(object instance, object Value)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            that.IsOpen = (bool)Value;
        }
        
    
        private object get_61_CustomDialog_BackButtonVisibility(object instance)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            return that.BackButtonVisibility;
        }
        
    
        private void set_61_CustomDialog_BackButtonVisibility(object instance, object Value)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            that.BackButtonVisibility = (global::Windows.UI.Xaml.Visibility)Value;
        }
        
    
        private object get_62_CustomDialog_Title(object instance)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            return that.Title;
        }
        
    
        private void set_62_CustomDialog_Title(object instance, object Value)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            that.Title = (string)Value;
        }
        
    
        private object get_63_CustomDialog_BackButtonCommand(object instance)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            return that.BackButtonCommand;
        }
        
    
        private void set_63_CustomDialog_BackButtonCommand(object instance, object Value)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            that.BackButtonCommand = (global::System.Windows.Input.ICommand)Value;
        }
        
    
        private object get_64_CustomDialog_BackButtonCommandParameter(object instance)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            return that.BackButtonCommandParameter;
        }
        
    
        private void set_64_CustomDialog_BackButtonCommandParameter(object instance, object Value)
        {
            var that = (global::Callisto.Controls.CustomDialog)instance;
            that.BackButtonCommandParameter = Value;
        }
        
    
        private object get_65_WatermarkTextBox_Watermark(object instance)
        {
            var that = (global::Callisto.Controls.WatermarkTextBox)instance;
            return that.Watermark;
        }
        
    
        private void set_65_WatermarkTextBox_Watermark(object instance, object Value)
        {
            var that = (global::Callisto.Controls.WatermarkTextBox)instance;
            that.Watermark = Value;
        }
        
    
        private object get_66_MediaPlayer_IsTimelineVisible(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsTimelineVisible;
        }
        
    
        private void set_66_MediaPlayer_IsTimelineVisible(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.IsTimelineVisible = (bool)Value;
        }
        
    
        private object get_67_MediaPlayer_Volume(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.Volume;
        }
        
    
        private void set_67_MediaPlayer_Volume(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.Volume = (double)Value;
        }
        
    
        private object get_68_MediaPlayer_AutoPlay(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.AutoPlay;
        }
        
    
        private void set_68_MediaPlayer_AutoPlay(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.AutoPlay = (bool)Value;
        }
        
    
        private object get_69_MediaPlayer_AutoLoadPlugins(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.AutoLoadPlugins;
        }
        
    
        private void set_69_MediaPlayer_AutoLoadPlugins(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.AutoLoadPlugins = (bool)Value;
        }
        
    
        private object get_70_MediaPlayer_Plugins(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.Plugins;
        }
        
    
        private object get_71_IPlugin_MediaPlayer(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.IPlugin)instance;
            return that.MediaPlayer;
        }
        
    
        private void set_71_IPlugin_MediaPlayer(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.IPlugin)instance;
            that.MediaPlayer = (global::Microsoft.PlayerFramework.MediaPlayer)Value;
        }
        
    
        private object get_72_MediaPlayer_IsCaptionSelectionEnabled(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsCaptionSelectionEnabled;
        }
        
    
        private void set_72_MediaPlayer_IsCaptionSelectionEnabled(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.IsCaptionSelectionEnabled = (bool)Value;
        }
        
    
        private object get_73_MediaPlayer_IsCaptionSelectionAllowed(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsCaptionSelectionAllowed;
        }
        
    
        private object get_74_MediaPlayer_IsGoLiveEnabled(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsGoLiveEnabled;
        }
        
    
        private void set_74_MediaPlayer_IsGoLiveEnabled(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.IsGoLiveEnabled = (bool)Value;
        }
        
    
        private object get_75_MediaPlayer_IsGoLiveAllowed(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsGoLiveAllowed;
        }
        
    
        private object get_76_MediaPlayer_IsPlayResumeEnabled(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsPlayResumeEnabled;
        }
        
    
        private void set_76_MediaPlayer_IsPlayResumeEnabled(object instance, object Value)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            that.IsPlayResumeEnabled = (bool)Value;
        }
        
    
        private object get_77_MediaPlayer_IsPlayResumeAllowed(object instance)
        {
            var that = (global::Microsoft.PlayerFramework.MediaPlayer)instance;
            return that.IsPlayResumeAllowed;
        }
        
    
        #endregion                
    }
}
