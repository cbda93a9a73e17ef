/*
 * Shows short or long on-screen messages by looking up an IMessage implementation through
 * DependencyService on each call and forwarding the text to it.
 */
using Xamarin.Forms;

namespace BrilaDex.CustomControls
{
    public static class ShareMemoryToast
    {
        public static void ShortMessage(string message)
        {
            var toastMessage = DependencyService.Get<IMessage>();
            toastMessage.ShortAlert(message);
        }

        public static void LongMessage(string message)
        {
            var toastMessage = DependencyService.Get<IMessage>();
            toastMessage.LongAlert(message);
        }
    }

    /// <summary>
    /// This is the contract that both static helpers above look up through DependencyService.
    /// </summary>
    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }
}
