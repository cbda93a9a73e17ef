// Stand-in for the Rg.Plugins.Popup package: a page shown over the current page by PopupNavigation.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; }

        protected virtual Task OnAppearingAnimationEnd()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnDisappearingAnimationBegin()
        {
            return Task.CompletedTask;
        }

        // True: a tap on the background closes the popup.
        protected virtual bool OnBackgroundClicked()
        {
            return true;
        }

        internal Task SendAppearingAnimationEnd()
        {
            return OnAppearingAnimationEnd();
        }

        internal Task SendDisappearingAnimationBegin()
        {
            return OnDisappearingAnimationBegin();
        }
    }
}
