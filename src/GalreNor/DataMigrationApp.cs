// SHELL: to be written (issue 4)
namespace GalreNor
{
    internal class DataMigrationApp
    {
        internal static string Resource(string fieldName) { return fieldName; }
    }
}
