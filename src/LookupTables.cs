/*
 * Holds four shared static string-to-int dictionaries, each null until something assigns it.
 */
using System.Collections.Generic;

internal class LookupTables
{
	internal static Dictionary<string, int> FirstIndex;

	internal static Dictionary<string, int> SecondIndex;

	internal static Dictionary<string, int> ThirdIndex;

	internal static Dictionary<string, int> FourthIndex;
}
