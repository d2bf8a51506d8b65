using System;

namespace track.composition.Helpers
{
    /// <summary>
    /// Where the program keeps the files of warning documents per client, for the dashboard to
    /// hand out; implemented by the program that serves them.
    /// </summary>
    public interface IWarningDocumentStorage
    {
        /// <summary>
        /// Writes the document's bytes and returns where it can be fetched.
        /// </summary>
        string WriteWarningDocument(string clientId, Guid idWarningsDocuments, byte[] documentBytes, string fileName);

        /// <summary>
        /// The stored bytes, or null when the file is not kept.
        /// </summary>
        byte[] ReadWarningDocument(string clientId, Guid idWarningsDocuments, string fileName);
    }
}
