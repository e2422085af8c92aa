/*
 * Holds the software version as a shared compile-time numeric constant.
 */
namespace QQGroup.AppObject
{
    public class Constant
    {
        public const double SoftVersion = 2.9;
    }
}
