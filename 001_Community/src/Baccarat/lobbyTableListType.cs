/*
 * Kinds of lobby table list; Normal, valued 0, is the only member.
 */
namespace Baccarat
{
	public enum lobbyTableListType
	{
		Normal,
	}
}
