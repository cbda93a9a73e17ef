/*
 * Contract for sending a referral that is given as a URL string.
 */
namespace BrilaDex.Interfaces
{
    public interface IReferralService
    {
        void SendReferral(string url);
    }
}
