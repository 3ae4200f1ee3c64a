/*
 * Holds a static Initialize entry point whose body performs no work.
 */
namespace App.Core
{
	internal class AppBootstrap
	{
		private static bool initialized;

		internal static void Initialize()
		{
		}
	}
}
