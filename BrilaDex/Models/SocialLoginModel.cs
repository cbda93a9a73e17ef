namespace BrilaDex.Models
{
    /// <summary>
    /// Token reply of a Google or Facebook sign-in.
    /// </summary>
    public class SocialLoginModel
    {
        public string access_token { get; set; }
        public string token_type { get; set; }
        public int expires_in { get; set; }
        public string error { get; set; }
        public string error_description { get; set; }
    }
}
