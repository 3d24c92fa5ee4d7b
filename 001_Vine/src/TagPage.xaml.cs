/*
 * Shows a paged feed of posts for one tag. Navigation hands in a TagRecord, and LoadFeedItems
 * builds that tag's timeline address and an incremental source that the list binds to. A selector
 * picks a template for each item, so ad placeholders render differently from posts. Other pages
 * reach the live instance through the static Current to scroll to an item or to copy like and
 * repost changes back into the shared FeedList. Every handler catches and discards exceptions.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Vine.Models;
using Vine.UIModels;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Shapes;

namespace Vine
{
	public sealed partial class TagPage : Page, INotifyPropertyChanged
	{
		/// <summary>
		/// Set in the constructor to the latest instance; the template selector and other pages
		/// read it.
		/// </summary>
		public static TagPage Current;
		/// <summary>
		/// Tag taken from the navigation parameter; LoadFeedItems reads its tag field, so it must
		/// be set before loading.
		/// </summary>
		private TagRecord T;
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Raising change notification on set lets bindings follow the new source created on each
		/// reload.
		/// </summary>
		public IncrementalSource<Flickr, MediaDataItem> FeedList
		{
			get { return this._FeedList; }
			set
			{
				this._FeedList = value;
				this.OnPropertyChanged("FeedList");
			}
		}
		private IncrementalSource<Flickr, MediaDataItem> _FeedList;

		StorageHelper SH = new StorageHelper();
		MediaDataModel MDM = new MediaDataModel();
		string SearchTerm = string.Empty;
		ProjectDataTemplateSelector TemplateSelector = new ProjectDataTemplateSelector();
		/// <summary>
		/// Chooses by postId: "AD1" through "AD4" map to app-level ad templates, and anything else
		/// maps to this page's video template. The item is cast with as and then dereferenced, so
		/// every item must be a MediaDataItem.
		/// </summary>
		public class ProjectDataTemplateSelector : DataTemplateSelector
		{
			protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
			{
				MediaDataItem mdi = item as MediaDataItem;
				if (mdi.postId == "AD1")
				{
					return Application.Current.Resources["AdTemplate1"] as DataTemplate;
				}
				else if (mdi.postId == "AD2")
				{
					return Application.Current.Resources["AdTemplate2"] as DataTemplate;
				}
				else if (mdi.postId == "AD3")
				{
					return Application.Current.Resources["AdTemplate3"] as DataTemplate;
				}
				else if (mdi.postId == "AD4")
				{
					return Application.Current.Resources["AdTemplate4"] as DataTemplate;
				}
				else
				{
					// Read from TagPage.Current's resources rather than the application's, so a
					// TagPage must already have been constructed.
					return TagPage.Current.Resources["VideoListboxTemplate"] as DataTemplate;
				}
			}
		}
		public TagPage()
		{
			this.InitializeComponent();
			// The page stays cached, so going Back returns this same instance with its list
			// intact, which is why OnNavigatedTo skips reloading on Back.
			this.NavigationCacheMode = Windows.UI.Xaml.Navigation.NavigationCacheMode.Required;
			Current = this;
		}

		protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
		{
			try
			{
				base.OnNavigatedTo(e);
				if (e.Parameter != null)
				{
					T = e.Parameter as TagRecord;
					if (e.NavigationMode != Windows.UI.Xaml.Navigation.NavigationMode.Back)
					{
						LoadFeedItems();
					}
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Clears and then reloads; if FeedList does not exist yet, Clear throws and the exception
		/// is swallowed without any reload.
		/// </summary>
		internal void RefreshData()
		{
			try
			{
				FeedList.Clear();
				LoadFeedItems();
			}
			catch (Exception ex)
			{
			}
		}

		private async void LoadFeedItems()
		{
			try
			{
				progressFeedF.IsActive = true;
				txtLocationName.Text = "#" + T.tag;
				// For example, tag "cats" gives App.ApiUrl + "timelines/tags/cats".
				string postUrl = App.ApiUrl + "timelines/tags/" + T.tag;
				if (FeedList != null)
				{
					FeedList.Clear();
				}

				lstFeedF.ItemTemplateSelector = TemplateSelector;
				FeedList = new IncrementalSource<Flickr, MediaDataItem>(postUrl);
				// Loads the first page before binding, so the empty-state check below sees real
				// data.
				await FeedList.LoadMoreItemsAsync(1);
				FeedList.CollectionChanged += FeedList_CollectionChanged;
				// Called once directly so the empty-state panel reflects the initial load even if
				// no later change fires.
				FeedList_CollectionChanged(null, null);
				lstFeedF.ItemsSource = FeedList;
				progressFeedF.IsActive = false;
			}
			catch (Exception ex)
			{
				progressFeedF.IsActive = false;
			}
		}

		void FeedList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			try
			{
				// Hides the no-posts grid as soon as any item arrives and shows it while the list
				// is empty.
				if (FeedList.Count > 0)
				{
					progressFeedF.IsActive = false;
					NoPostsGridF.Visibility = Visibility.Collapsed;
				}
				else
				{
					NoPostsGridF.Visibility = Visibility.Visible;
				}
			}
			catch (Exception ex)
			{
			}
		}

		private void AuthorName_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				var mdi = (sender as HyperlinkButton).DataContext as MediaDataItem;
				// userId goes through Convert.ToInt64; a non-numeric value throws, and the
				// navigation is skipped.
				UserInfoData uid = new UserInfoData() { avatarUrl = mdi.avatarUrl, userId = Convert.ToInt64(mdi.userId), username = mdi.username };
				Frame.Navigate(typeof(AuthorPage), uid);
			}
			catch (Exception ex)
			{
			}
		}

		private async void lstFeedF_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				if ((e.AddedItems).Count > 0)
				{
				  MediaDataItem SelectedItem = (e.AddedItems).Cast<MediaDataItem>().FirstOrDefault();
					// Items with a userId are real posts and open in the landing page popup along
					// with this feed; ad placeholders have no userId and instead launch an
					// external store link.
					if (SelectedItem.userId != null)
					{
						LandingPage.Current.ShowPopup(FeedList, SelectedItem, true, "TagPage", "FeedList", false, true);
						lstFeedF.SelectedIndex = -1;
					}
					else if (SelectedItem.postId == "AD1" || SelectedItem.postId == "AD3")
					{
						await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/35c7c95e-9e6c-49d8-9bcb-effce15c0bcb"));
					}
					else if (SelectedItem.postId == "AD2" || SelectedItem.postId == "AD4")
					{
						await Launcher.LaunchUriAsync(new Uri("http://apps.microsoft.com/windows/en-us/app/primetube/939f9513-a8fc-4c0a-81b5-898e16a9970d"));
					}
					lstFeedF.SelectedIndex = -1;
				}
			}
			catch (System.Exception ex)
			{
			}
		}

		/// <summary>
		/// Used by the popup to keep this list in step with its current item; returns the feed, or
		/// null if scrolling throws.
		/// </summary>
		internal ObservableCollection<MediaDataItem> MoveandLoad(MediaDataItem M)
		{
			try
			{
				lstFeedF.ScrollIntoView(M);
				return FeedList;
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		private void btnBack_Click_1(object sender, RoutedEventArgs e)
		{
			try
			{
				if (Frame.CanGoBack)
				{
					Frame.GoBack();
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Finds the first item with the same postId and sets liked to 1 or 0; if none matches, the
		/// exception is swallowed and nothing changes.
		/// </summary>
		internal void BackLike(MediaDataItem M, bool isLiked)
		{
			try
			{
				if (isLiked)
				{
					FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 1;
				}
				else
				{
					FeedList.Where(x => x.postId == M.postId).FirstOrDefault().liked = 0;
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Uses the same lookup as BackLike and stores the repost id on the matching item.
		/// </summary>
		internal void BackRepost(MediaDataItem M, long RepostId)
		{
			try
			{
				FeedList.Where(x => x.postId == M.postId).FirstOrDefault().myRepostId = RepostId;
			}
			catch (Exception ex)
			{
			}
		}
	}
}
