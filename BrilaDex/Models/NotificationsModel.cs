using System;

namespace BrilaDex.Models
{
    /// <summary>
    /// A notice about an event the user belongs to.
    /// </summary>
    public class NotificationsModel
    {
        public long NotificationID { get; set; }
        public string Message { get; set; }
        public DateTime NotificationDate { get; set; }
        public string AlbumFirstPhotoPath { get; set; }
    }
}
