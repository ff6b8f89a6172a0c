/*
 * Three dead-zone modes for stick input: circular, independent per axis, or none.
 */
namespace XInputDotNetPure
{
	public enum GamePadDeadZone
	{
		Circular,
		IndependentAxes,
		None,
	}
}
