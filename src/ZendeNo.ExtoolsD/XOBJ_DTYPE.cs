/*
 * Data type kinds: none, bool, int, float, string, text.
 */
namespace ZendeNo.ExtoolsD
{
	public enum XOBJ_DTYPE
	{
		NONE,
		BOOL,
		INT,
		FLOAT,
		STRING,
		TEXT
	}
}
