/*
 * Builds a DatabaseDataModel, reporting problems through the logger.
 */
namespace ZendeNo.ExtoolsD.Object
{
    public interface IDatabaseParser
    {
        DatabaseDataModel Parse(Logger logger);
    }
}
