// Stand-in for the platform of Xamarin.Forms.Platform.Android: the app's modal stack, page appearing and alerts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class AppPlatform : INavigation
    {
        // The alert subscription of the current launch; a new launch takes it over.
        private static AppPlatform alertSubscriber;

        private readonly global::Android.App.Activity activity;
        private readonly Application application;
        private readonly List<Page> modals = new List<Page>();
        private readonly HashSet<NavigationPage> hookedNavigationPages = new HashSet<NavigationPage>();
        private readonly List<AlertArguments> alerts = new List<AlertArguments>();
        private Page shownBeforeMainPageChange;
        private TaskCompletionSource<bool> closed;

        public AppPlatform(global::Android.App.Activity activity, Application application)
        {
            this.activity = activity;
            this.application = application;
            application.NavigationProxy.Inner = this;
            application.PropertyChanging += OnApplicationPropertyChanging;
            application.PropertyChanged += OnApplicationPropertyChanged;
            activity.Finishing += (sender, e) => CloseAsync();

            if (alertSubscriber != null)
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(alertSubscriber, Page.AlertSignalName);
            }
            alertSubscriber = this;
            // Alerts are only queued here, to be answered through OpenAlert or Back, unlike the
            // platform, which shows each one as a dialog.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => alerts.Add(args));
        }

        public Application Application => application;

        public bool IsClosed { get; private set; }

        // The page the app shows: its top modal page, else its main page.
        public Page TopPage => modals.Count > 0 ? modals[modals.Count - 1] : application.MainPage;

        // The popup shown on top, if any.
        public PopupPage TopPopup => PopupNavigation.Instance.PopupStack.LastOrDefault();

        // The first alert not answered yet.
        public AlertArguments OpenAlert
        {
            get
            {
                alerts.RemoveAll(alert => alert.Result.Task.IsCompleted);
                return alerts.FirstOrDefault();
            }
        }

        public IReadOnlyList<Page> ModalStack => modals.ToList();

        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        // A container page shows its current page.
        public static Page Visible(Page page)
        {
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
            {
                page = container.CurrentPage;
            }
            return page;
        }

        public void Start()
        {
            application.SendStart();
            Show(application.MainPage);
        }

        // The back button: the top popup, else the top modal page, else the main page; unhandled at the root, the app finishes.
        public void Back()
        {
            var alert = OpenAlert;
            if (alert != null)
            {
                alert.SetResult(false);
                return;
            }

            var popup = TopPopup;
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed())
                {
                    PopupNavigation.Instance.RemovePageAsync(popup);
                }
                return;
            }

            if (modals.Count > 0)
            {
                if (!modals[modals.Count - 1].SendBackButtonPressed())
                {
                    application.NavigationProxy.PopModalAsync();
                }
                return;
            }

            if (application.MainPage == null || !application.MainPage.SendBackButtonPressed())
            {
                activity.Finish();
            }
        }

        // The app goes to sleep and its properties are saved; then it is closed.
        public Task CloseAsync()
        {
            if (closed == null)
            {
                closed = new TaskCompletionSource<bool>();
                SleepAndClose();
            }
            return closed.Task;
        }

        public Task PushModalAsync(Page modal)
        {
            return PushModalAsync(modal, true);
        }

        /// <summary>
        /// The animated argument is ignored here, whereas the platform animates the modal page when
        /// it is true.
        /// </summary>
        public Task PushModalAsync(Page modal, bool animated)
        {
            TopPage?.SendDisappearing();
            modals.Add(modal);
            Show(modal);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            return PopModalAsync(true);
        }

        public Task<Page> PopModalAsync(bool animated)
        {
            // An empty modal stack gives null here, whereas the platform's navigation model throws
            // when nothing is left to pop.
            if (modals.Count == 0)
            {
                return Task.FromResult<Page>(null);
            }
            var page = modals[modals.Count - 1];
            page.SendDisappearing();
            modals.Remove(page);
            Show(TopPage);
            return Task.FromResult(page);
        }

        public void InsertPageBefore(Page page, Page before)
        {
            throw NotGlobal();
        }

        public Task<Page> PopAsync()
        {
            throw NotGlobal();
        }

        public Task<Page> PopAsync(bool animated)
        {
            throw NotGlobal();
        }

        public Task PopToRootAsync()
        {
            throw NotGlobal();
        }

        public Task PopToRootAsync(bool animated)
        {
            throw NotGlobal();
        }

        public Task PushAsync(Page page)
        {
            throw NotGlobal();
        }

        public Task PushAsync(Page page, bool animated)
        {
            throw NotGlobal();
        }

        public void RemovePage(Page page)
        {
            throw NotGlobal();
        }

        private static Exception NotGlobal()
        {
            return new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        }

        private async void SleepAndClose()
        {
            try
            {
                await application.SendSleepAsync();
            }
            catch (Exception ex)
            {
                ScreenOutput.Print("crash: " + ex);
            }
            IsClosed = true;
            closed.SetResult(true);
        }

        private void Show(Page page)
        {
            if (page == null)
            {
                return;
            }
            Enable(page);
            page.SendAppearing();
        }

        // A page with a renderer is platform enabled (its held-back alerts are sent then); navigation pages are followed.
        private void Enable(Page page)
        {
            page.IsPlatformEnabled = true;
            if (page is NavigationPage navigationPage && hookedNavigationPages.Add(navigationPage))
            {
                navigationPage.Pushed += OnPushed;
                navigationPage.Popped += OnPopped;
                navigationPage.PoppedToRoot += OnPoppedToRoot;
                ((INavigationPageController)navigationPage).PushRequested += OnTransition;
                ((INavigationPageController)navigationPage).PopRequested += OnTransition;
            }
            if (page is IPageContainer<Page> container && container.CurrentPage != null)
            {
                Enable(container.CurrentPage);
            }
        }

        // Whether the page is on screen: the top page or the current page within it.
        private bool IsShown(Page page)
        {
            for (var shown = TopPage; shown != null; shown = (shown as IPageContainer<Page>)?.CurrentPage)
            {
                if (shown == page)
                {
                    return true;
                }
            }
            return false;
        }

        // Android's renderer ends a push or pop with its fragment transaction, on a later turn of the main loop.
        private static void OnTransition(object sender, NavigationRequestedEventArgs e)
        {
            var done = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(() => done.SetResult(true));
            e.Task = done.Task;
        }

        private void OnPushed(object sender, NavigationEventArgs e)
        {
            var navigationPage = (NavigationPage)sender;
            Enable(e.Page);
            if (!IsShown(navigationPage))
            {
                return;
            }
            var stack = navigationPage.Navigation.NavigationStack;
            if (stack.Count > 1)
            {
                stack[stack.Count - 2].SendDisappearing();
            }
            e.Page.SendAppearing();
        }

        private void OnPopped(object sender, NavigationEventArgs e)
        {
            var navigationPage = (NavigationPage)sender;
            e.Page.SendDisappearing();
            if (IsShown(navigationPage))
            {
                Show(navigationPage.CurrentPage);
            }
        }

        private void OnPoppedToRoot(object sender, NavigationEventArgs e)
        {
            var navigationPage = (NavigationPage)sender;
            foreach (var page in ((PoppedToRootEventArgs)e).PoppedPages)
            {
                page.SendDisappearing();
            }
            if (IsShown(navigationPage))
            {
                Show(navigationPage.CurrentPage);
            }
        }

        private void OnApplicationPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage))
            {
                shownBeforeMainPageChange = TopPage;
            }
        }

        // A new main page replaces everything shown, modal pages included.
        private void OnApplicationPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Application.MainPage))
            {
                return;
            }
            shownBeforeMainPageChange?.SendDisappearing();
            shownBeforeMainPageChange = null;
            modals.Clear();
            Show(application.MainPage);
        }
    }
}
