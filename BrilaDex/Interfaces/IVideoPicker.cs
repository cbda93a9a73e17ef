/*
 * Contract that asynchronously yields a picked video file as a string.
 */
using System.Threading.Tasks;

namespace BrilaDex.Interfaces
{
    public interface IVideoPicker
    {
        Task<string> GetVideoFileAsync();
    }
}
