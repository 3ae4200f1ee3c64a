using System.Resources;

namespace GalreNor
{
    /// <summary>Captions of the contact report, from the resource GalreNor.DataMigrationApp.resources (DataMigrationApp.resx).</summary>
    internal static class DataMigrationApp
    {
        private static readonly ResourceManager resources =
            new ResourceManager("GalreNor.DataMigrationApp", typeof(DataMigrationApp).Assembly);

        /// <summary>The caption put before the contact field <paramref name="fieldName"/>, e.g. "Default Email Address : ".</summary>
        internal static string Resource(string fieldName)
        {
            // A field missing from the resources falls back to its own name, e.g. "Title" gives
            // "Title : ".
            return resources.GetString(fieldName) ?? fieldName + " : ";
        }
    }
}
