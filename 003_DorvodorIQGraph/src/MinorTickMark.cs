/*
 * Tick mark type that adds nothing to TickMark and keeps whatever visibility the base constructors
 * set.
 */
namespace Dorvodor.IQ.Graph
{
	public class MinorTickMark : TickMark
	{
		public MinorTickMark(Axis axis) : base(axis)
		{
		}
	}
}
