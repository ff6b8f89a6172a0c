/*
 * Four controller slots, numbered 0 to 3 for the first through fourth player.
 */
namespace XInputDotNetPure
{
	public enum PlayerIndex
	{
		One = 0,
		Two = 1,
		Three = 2,
		Four = 3
	}
}
