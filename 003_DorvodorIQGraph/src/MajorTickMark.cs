/*
 * Tick mark type that turns Visible on as soon as it is created.
 */
namespace Dorvodor.IQ.Graph
{
	public class MajorTickMark : TickMark
	{
		public MajorTickMark(Axis axis) : base(axis)
		{
			this.Visible = true;
		}
	}
}
