#pragma warning disable 1591

namespace Vine.Vine_XamlTypeInfo {
    internal partial class XamlTypeInfoProvider {
        
        private void set_226_CommentRecord_location(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.location = ((string)(Value));
        }
        
        private object get_227_CommentRecord_commentId(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.commentId;
        }
        
        private void set_227_CommentRecord_commentId(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.commentId = Value;
        }
        
        private object get_228_CommentRecord_postId(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.postId;
        }
        
        private void set_228_CommentRecord_postId(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.postId = Value;
        }
        
        private object get_229_CommentRecord_created_time_display(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.created_time_display;
        }
        
        private void set_229_CommentRecord_created_time_display(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.created_time_display = ((string)(Value));
        }
        
        private object get_230_CommentRecord_user(object instance) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            return that.user;
        }
        
        private void set_230_CommentRecord_user(object instance, object Value) {
            global::Vine.Models.CommentRecord that = ((global::Vine.Models.CommentRecord)(instance));
            that.user = ((global::Vine.Models.CommentUser)(Value));
        }
        
        private object get_231_PopularPage_FeedList(object instance) {
            global::Vine.PopularPage that = ((global::Vine.PopularPage)(instance));
            return that.FeedList;
        }
        
        private void set_231_PopularPage_FeedList(object instance, object Value) {
            global::Vine.PopularPage that = ((global::Vine.PopularPage)(instance));
            that.FeedList = ((global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)(Value));
        }
        
        private object get_232_ProfilePage_FeedList(object instance) {
            global::Vine.ProfilePage that = ((global::Vine.ProfilePage)(instance));
            return that.FeedList;
        }
        
        private void set_232_ProfilePage_FeedList(object instance, object Value) {
            global::Vine.ProfilePage that = ((global::Vine.ProfilePage)(instance));
            that.FeedList = ((global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)(Value));
        }
        
        private object get_233_TagPage_FeedList(object instance) {
            global::Vine.TagPage that = ((global::Vine.TagPage)(instance));
            return that.FeedList;
        }
        
        private void set_233_TagPage_FeedList(object instance, object Value) {
            global::Vine.TagPage that = ((global::Vine.TagPage)(instance));
            that.FeedList = ((global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)(Value));
        }
        
        private object get_234_TimeLinePage_FeedList(object instance) {
            global::Vine.TimeLinePage that = ((global::Vine.TimeLinePage)(instance));
            return that.FeedList;
        }
        
        private void set_234_TimeLinePage_FeedList(object instance, object Value) {
            global::Vine.TimeLinePage that = ((global::Vine.TimeLinePage)(instance));
            that.FeedList = ((global::IncrementalSource<global::Vine.Flickr, global::Vine.Models.MediaDataItem>)(Value));
        }
    }
}

#pragma warning restore 1591
