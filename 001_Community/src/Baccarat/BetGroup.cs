/*
 * Names three bet groups numbered from 1, so default(BetGroup) is 0 and matches no member.
 */
namespace Baccarat
{
    public enum BetGroup
    {
        Green = 1,
        Blue = 2,
        Red = 3,
    }
}
