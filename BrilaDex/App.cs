/*
 * Picks the first page at startup: a NavigationPage rooted at EventPage when a non-empty "User_ID"
 * string is saved in the application properties, otherwise SliderPage.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;

namespace BrilaDex
{
    public partial class App : Application
    {
        #region Declaration
        public static string strDeepLink { get; set; }
        #endregion

        #region Constructors
        public App()
        {
            InitializeComponent();

            XamEffects.Effects.Init();

            // A missing key, an empty string or a non-string value (the "as" cast yields null) all
            // lead to SliderPage.
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("User_ID"))
            {
                if (!string.IsNullOrEmpty(Xamarin.Forms.Application.Current.Properties["User_ID"] as string))
                {
                    MainPage = new NavigationPage(new EventPage());
                }
                else
                {
                    MainPage = new SliderPage();
                }
            }
            else
            {
                MainPage = new SliderPage();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lifecycle hooks are left empty.
        /// </summary>
        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
        #endregion
    }
}
