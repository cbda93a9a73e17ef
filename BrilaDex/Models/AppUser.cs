namespace BrilaDex.Models
{
    /// <summary>
    /// The signed-in user's profile as the service keeps it.
    /// </summary>
    public class AppUser
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhotoPath { get; set; }
        public string ReferralCode { get; set; }
    }
}
