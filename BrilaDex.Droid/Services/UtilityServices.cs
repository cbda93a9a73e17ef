using BrilaDex.Droid;
using BrilaDex.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(UtilityServices))]
namespace BrilaDex.Droid
{
    public class UtilityServices : IUtilityServices
    {
        /// <summary>
        /// Closes the app's screens, as the second back press on a root page asks.
        /// </summary>
        public void CloseApplication()
        {
            MainActivity.Instance.FinishAffinity();
        }
    }
}
