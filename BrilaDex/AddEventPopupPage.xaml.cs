using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
	[Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class AddEventPopupPage : global::Rg.Plugins.Popup.Pages.PopupPage
	{
		int maxLength = 50;
		List<Models.AlbumModel> albumsList = new List<Models.AlbumModel>();
		bool canUpdate = true;

		/// <summary>
		/// These albums are used for the duplicate-name check until GetEvents replaces them with
		/// the server's list.
		/// </summary>
		public AddEventPopupPage(List<Models.AlbumModel> items)
		{
			this.InitializeComponent();
			albumsList = items;
			entEventName.Text = string.Empty;
		}

		async void OnClose(object sender, EventArgs e)
		{
			await Rg.Plugins.Popup.Services.PopupNavigation.PopAsync(true);
		}

		protected override System.Threading.Tasks.Task OnAppearingAnimationEnd() => base.OnAppearingAnimationEnd();

		/// <summary>
		/// Not awaited by OnAppearing. On an empty reply, a "not found" reply, an empty list or any
		/// exception, albumsList keeps its current value.
		/// </summary>
		async void GetEvents(string email)
		{
			try
			{
				var result = await Task.Run(() => ServiceAccess.AlbumBAL.GetUserAlbums(email));
				if (!string.IsNullOrEmpty(result) && !result.Contains("not found"))
				{
					var albums = Newtonsoft.Json.JsonConvert.DeserializeObject<List<Models.AlbumModel>>(result);
					if (albums.Count > 0)
					{
						albumsList = albums;
						// Add user events data to local
						Application.Current.Properties["UserEventsData"] = result;
					}
				}
			}
			catch { }
		}

		protected override System.Threading.Tasks.Task OnDisappearingAnimationBegin() => base.OnDisappearingAnimationBegin();

		protected override void OnAppearing()
		{
			base.OnAppearing();
			lblErrorMessage.Text = string.Empty;
			entEventName.Text = string.Empty;
			if (Application.Current.Properties.ContainsKey("Email"))
			{
				var email = Application.Current.Properties["Email"] as string;
				GetEvents(email);
			}
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}

		protected override bool OnBackButtonPressed() => base.OnBackButtonPressed();

		void OnCloseButtonTapped(object sender, EventArgs e)
		{
			CloseAllPopup();
		}

		async void OnCreateButtonTapped(object sender, EventArgs e)
		{
			// canUpdate is false while the typed name matches an existing event;
			// entEventName_TextChanged sets it.
			if (entEventName.Text.Trim() != "" && entEventName.Text.Length > 0 && canUpdate)
			{
				if (Application.Current.Properties.ContainsKey("User_ID"))
				{
					var userId = Application.Current.Properties["User_ID"] as string;
					if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
					{
						await Application.Current.MainPage.Navigation.PushPopupAsync(new LoadingPage());
						var result = await Task.Run(() => ServiceAccess.AlbumBAL.AddAlbum(entEventName.Text.Trim(), userId));
						// Removes the loading popup before any toast is shown or the page is
						// closed.
						await Rg.Plugins.Popup.Services.PopupNavigation.PopAsync(true);
						if (!string.IsNullOrEmpty(result))
						{
							if (result.Contains("successfully"))
							{
								CustomControls.ShareMemoryToast.ShortMessage(result.Replace('"', ' '));
								CloseAllPopup();
							}
							else
							{
								CustomControls.ShareMemoryToast.ShortMessage("Sorry! We are unable to connect the server at this moment (or) Please check your internet connection");
							}
						}
					}
					else
					{
						CustomControls.ShareMemoryToast.ShortMessage("Please check your internet connection");
					}
				}
				else
				{
					CustomControls.ShareMemoryToast.ShortMessage("Please enter event name");
				}
			}
			else
			{
				CustomControls.ShareMemoryToast.ShortMessage("Please enter valid event name");
			}
		}

		async void CloseAllPopup()
		{
			await Navigation.PopAllPopupAsync(true);
		}

		void entEventName_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
		{
			if (!string.IsNullOrEmpty(entEventName.Text) && entEventName.Text.Length > 0)
			{
				if (entEventName.Text.Length <= maxLength)
				{
					// Only the typed text is trimmed; both sides are lowered, so "Trip " matches a
					// stored "trip".
					var alreadyExistAlbum = albumsList.Find(a => (a.AlbumName.ToLower() == entEventName.Text.ToLower().Trim()));
					if (alreadyExistAlbum != null)
					{
						canUpdate = false;
						lblErrorMessage.Text = "Event with this name exists";
					}
					else
					{
						canUpdate = true;
						lblErrorMessage.Text = string.Empty;
					}
					lblMaxLength.Text = string.Format("Max Characters: {0}/{1}", entEventName.Text.Length, maxLength);
				}
				else
				{
					// Putting back the old text raises TextChanged again with a length within the
					// limit, so text longer than 50 characters is refused as a whole.
					entEventName.Text = e.OldTextValue;
				}
			}
			else
			{
				// For empty text, canUpdate and the error label keep their last values;
				// OnCreateButtonTapped refuses an empty name on its own.
				lblMaxLength.Text = string.Format("Max Characters: 0/{0}", maxLength);
			}
		}
	}
}
