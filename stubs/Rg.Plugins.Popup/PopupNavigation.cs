// Stand-in for the Rg.Plugins.Popup package: the stack of popups shown over the current page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        private static readonly Popups stack = new Popups();

        public static IPopupNavigation Instance => stack;

        public static Task PushAsync(PopupPage page, bool animate = true)
        {
            return Instance.PushAsync(page, animate);
        }

        public static Task PopAsync(bool animate = true)
        {
            return Instance.PopAsync(animate);
        }

        public static Task PopAllAsync(bool animate = true)
        {
            return Instance.PopAllAsync(animate);
        }

        // A new launch of the app starts with no popups; the old ones are dropped without events.
        internal static void Reset()
        {
            stack.Clear();
        }

        private sealed class Popups : IPopupNavigation
        {
            private readonly List<PopupPage> pages = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => pages.ToList();

            /// <summary>
            /// The animate argument is ignored here and no Animation is played, unlike the package,
            /// which plays the page's Animation when animate is true.
            /// </summary>
            public async Task PushAsync(PopupPage page, bool animate = true)
            {
                if (page == null)
                {
                    throw new ArgumentNullException(nameof(page));
                }
                if (pages.Contains(page))
                {
                    throw new InvalidOperationException("This popup is already on the popup stack.");
                }

                // Parented to the page it covers, the popup's Navigation pushes onto that page's NavigationPage.
                page.Parent = ShownPage();
                page.IsPlatformEnabled = true;
                pages.Add(page);
                page.SendAppearing();
                await page.SendAppearingAnimationEnd();
            }

            public Task PopAsync(bool animate = true)
            {
                return pages.Count == 0 ? Task.CompletedTask : RemovePageAsync(pages[pages.Count - 1], animate);
            }

            public async Task PopAllAsync(bool animate = true)
            {
                foreach (var page in pages.AsEnumerable().Reverse().ToList())
                {
                    await RemovePageAsync(page, animate);
                }
            }

            public async Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                if (page == null || !pages.Contains(page))
                {
                    return;
                }
                await page.SendDisappearingAnimationBegin();
                page.SendDisappearing();
                pages.Remove(page);
                page.Parent = null;
            }

            public void Clear()
            {
                foreach (var page in pages)
                {
                    page.Parent = null;
                }
                pages.Clear();
            }

            // The top modal page of the app, else its main page.
            private static Page ShownPage()
            {
                var mainPage = Application.Current?.MainPage;
                if (mainPage == null)
                {
                    return null;
                }
                var modals = mainPage.Navigation.ModalStack;
                return modals.Count > 0 ? modals[modals.Count - 1] : mainPage;
            }
        }
    }
}
