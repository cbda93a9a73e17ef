using System.Collections.ObjectModel;

namespace BrilaDex.Models
{
    /// <summary>
    /// An event (album) as the service sends it; Position is the item index the viewer opens at.
    /// </summary>
    public class AlbumModel
    {
        public long AlbumID { get; set; }
        public string AlbumName { get; set; }
        public string AlbumCreatedBy { get; set; }
        public string AlbumCreatedByUserID { get; set; }
        public string AlbumCreatedGender { get; set; }
        public string AlbumDefaultImage { get; set; }
        public int SharedUsersCount { get; set; }
        public int AlbumItemsCount { get; set; }
        public ObservableCollection<AlbumItemModel> AlbumItems { get; set; }
        public ObservableCollection<SharedAlbumPersons> SharedUsers { get; set; }
        public int Position { get; set; }
    }
}
