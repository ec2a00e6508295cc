/*
 * Relation kind of a Property: none, one-to-many, many-to-one, one-to-one.
 */
namespace ZendeNo.ExtoolsD.Object
{
    public enum PropertyType
    {
		NONE,
		ONE_TO_MANY,
		MANY_TO_ONE,
		ONE_TO_ONE
	}
}
