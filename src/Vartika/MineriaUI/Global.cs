/*
 * Holds one shared font name that any code can read or change at run time.
 */
namespace Vartika.MineriaUI
{
    public static class Global
    {
        public static string MyFontName = "Microsoft Sans Serif";
    }
}
