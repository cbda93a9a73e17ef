namespace BrilaDex.Models
{
    /// <summary>
    /// The profile a Google or Facebook sign-in answers.
    /// </summary>
    public class User
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Gender { get; set; }
        public string Picture { get; set; }
    }
}
