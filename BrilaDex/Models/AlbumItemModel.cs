using System;

namespace BrilaDex.Models
{
    /// <summary>
    /// One photo or video of an event.
    /// </summary>
    public class AlbumItemModel
    {
        public long AlbumItemID { get; set; }
        public long AlbumID { get; set; }
        public string AlbumItemPath { get; set; }
        public string AlbumVideoPath { get; set; }
        public bool IsImage { get; set; }
        public bool IsVideo { get; set; }
        public bool CanDelete { get; set; }
        public string UploadedUserName { get; set; }
        public DateTime ItemDateTime { get; set; }

        /// <summary>
        /// The page the viewer's web view shows for an image.
        /// </summary>
        public string AlbumWebViewItemData
        {
            get { return "<html><body style=\"margin:0;background:black\"><img src=\"" + AlbumItemPath + "\" style=\"width:100%\" /></body></html>"; }
        }
    }
}
