/*
 * Reports medium trust as never in effect, since the check always returns false.
 */
namespace Community.CsharpSqlite
{
    internal static class HelperMethods
    {
        public static bool IsRunningMediumTrust()
        {
            return false;
        }
    }
}
