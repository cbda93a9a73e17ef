using Rg.Plugins.Popup.Pages;
using Xamarin.Forms.Xaml;

namespace BrilaDex
{
    /// <summary>
    /// Busy popup shown over a page while a service call runs; the callers pop it with
    /// PopupNavigation.PopAllAsync.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : PopupPage
    {
        public LoadingPage()
        {
            InitializeComponent();
        }
    }
}
