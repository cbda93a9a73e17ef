namespace BrilaDex.Models
{
    /// <summary>
    /// A member of an event; CanDelete when the signed-in user may remove them.
    /// </summary>
    public class SharedAlbumPersons
    {
        public string UserId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhotoPath { get; set; }
        public bool CanDelete { get; set; }
    }
}
