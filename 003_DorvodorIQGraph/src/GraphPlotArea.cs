/*
 * Defines StepType, whose last three names alias ForwardStep, and the delegate signature for
 * plot-drawing event handlers.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;



namespace Dorvodor.IQ.Graph
{
	public enum StepType
	{
		ForwardStep,
		RearwardStep,
		NonStep,
		ForwardSegment,
		RearwardSegment,
		Right = ForwardStep,
		LeftPoint = ForwardStep,
		Step = ForwardStep
	}
    public delegate void DrawPlotEventHandler(object sender, DrawPlotEventArgs e);
}
