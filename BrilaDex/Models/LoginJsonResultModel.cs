namespace BrilaDex.Models
{
    /// <summary>
    /// Token reply of a password sign-in or sign-up; sign-up also says when the token expires.
    /// </summary>
    public class LoginJsonResultModel : SocialLoginModel
    {
        public string expireDate { get; set; }
    }
}
