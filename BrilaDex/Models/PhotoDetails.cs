using System.ComponentModel;

namespace BrilaDex.Models
{
    /// <summary>
    /// A file of a gallery folder in the photo and video grids; filePath/FilePath and
    /// fileName/FileName are one value each, and IsSelected tells the grid to show the mark.
    /// </summary>
    public class PhotoDetails : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string filePath { get; set; }
        public string FilePath { get { return filePath; } set { filePath = value; } }

        public string fileName { get; set; }
        public string FileName { get { return fileName; } set { fileName = value; } }

        bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
