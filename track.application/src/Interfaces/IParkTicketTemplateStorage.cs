/*
 * Declares a store for parking ticket template documents and images, keyed by file name strings.
 * It supports listing, load, save, delete, existence check, create, image read and write, and
 * image listing. EnsureSeeded takes no arguments and returns nothing.
 */
using System.Collections.Generic;
using track.application.ViewModels.Parking.TicketTemplate;

namespace track.application.Interfaces
{
    
    public interface IParkTicketTemplateStorage
    {
        IReadOnlyList<ParkTicketTemplateListItem> List();

        ParkTicketTemplateDocument Load(string fileName);

        bool Save(string fileName, ParkTicketTemplateDocument document);

        bool Delete(string fileName);

        bool Exists(string fileName);

        bool Create(string fileName);

        byte[] GetImage(string fileName);

        bool SaveImage(string fileName, byte[] bytes);

        IReadOnlyList<string> ListImages();

        void EnsureSeeded();
    }
}
