/*
 * Contract that returns photos and videos, each as a list of Fold models.
 */
using System.Collections.Generic;
using BrilaDex.Models;

namespace BrilaDex.Interfaces
{
    public interface IPhotoGallery
    {
        List<Fold> GetAllPhotoList();
        List<Fold> GetAllVideoList();
    }
}
