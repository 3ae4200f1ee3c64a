/*
 * Disposition kinds: Attachment is 0, Inline 1, NotSpecified 30, Unknown 40.
 */
namespace GalreNor
{
	public enum ContentDisposition_enum
	{
		Attachment,
		Inline,
		NotSpecified = 30,
		Unknown = 40
	}
}
