/*
 * Authentication methods; Plain is 0, and later members count up to 4.
 */
namespace GalreNor
{
	public enum AuthType
	{
		Plain = 0,
		APOP,
		LOGIN,
		CRAM_MD5,
		DIGEST_MD5
	}
}
