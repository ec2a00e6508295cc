/*
 * Kinds of relation a data model property can have.
 */
namespace ZendeNo.ExtoolsD
{
    public enum DataModelPropertyType
    {
		NONE,
		ONE_TO_MANY,
		MANY_TO_ONE,
		ONE_TO_ONE
	}
}
