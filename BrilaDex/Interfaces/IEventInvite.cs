/*
 * Platform contract for sending an event invitation from referral, event and creator details.
 */
namespace BrilaDex.Interfaces
{
    public interface IEventInvite
    {
        void SendInvitationID(string ReferralID, string EventID, string eventName, string createdBy);
    }
}
