/*
 * Builds the application's three shared services once, in the constructor, and exposes them
 * through read-only properties. Logic receives the running assembly's version and a true flag.
 * DataLayer reuses the same client, pictures, connection and cloud settings, and Licence takes no
 * arguments.
 */
using DataLayer;
using System.Security.Principal;
using track.composition;
using time.track.framework;

namespace time.track
{
        public class AppLogic
        {
            private readonly Logic _logic;
            private readonly DataLayer.DataLayer _dbMethods;
            private readonly Licence _licence;
            /// <summary>
            /// The read-only fields are set only in the constructor, so each property returns the
            /// same instance for the whole life of the object.
            /// </summary>
            public Logic Logic => _logic;
            public DataLayer.DataLayer DbMethods => _dbMethods;
            public Licence FLicence => _licence;

            public AppLogic(string clientID, string picturesLocattion,string sqlConnectionString, bool useCloud, string path, string language)
            {
                // The database is checked (created or upgraded) as the other programs do.
                _logic = new Logic(clientID, picturesLocattion, sqlConnectionString, useCloud, path, language, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), true);
                _dbMethods = new DataLayer.DataLayer(clientID, picturesLocattion, sqlConnectionString, useCloud, "");
                _licence = new Licence();
        }
    }
}
