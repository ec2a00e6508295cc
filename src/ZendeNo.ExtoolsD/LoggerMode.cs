/*
 * DEFAULT records errors; INVISIBLE_ERROR makes Logger drop them.
 */
namespace ZendeNo.ExtoolsD
{
    public enum LoggerMode
    {
        DEFAULT,
        INVISIBLE_ERROR
    }
}
