/*
 * Contract for opening the gallery asynchronously and clearing a list of file paths.
 */
using System.Collections.Generic;
using System.Threading.Tasks;


namespace BrilaDex.Interfaces
{
    public interface IMediaService
    {
        Task OpenGallery();
        void ClearFiles(List<string> filePaths);
    }
}
