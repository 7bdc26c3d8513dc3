/*
 * Static front for the single KeyboardForm instance. The Show overloads set the target control and
 * the input type before showing the form, and the input type defaults to Alpha. The static
 * constructor subscribes to the form's Hidden and Shown events and raises this class's events
 * again, with the form as sender.
 */
using System;
using System.Windows.Forms;

namespace Dorvodor.Prolink.Controls
{
	public static class Keyboard
	{
		static Keyboard()
		{
			KeyboardForm.Instance.Hidden += new EventHandler(Instance_Hidden);
			KeyboardForm.Instance.Shown += new EventHandler(Instance_Shown);
		}

		#region Public Events

		public static event EventHandler Hidden;

		public static event EventHandler Shown;

		#endregion

		#region Public Methods

		public static void Hide()
		{
			KeyboardForm.Instance.Hide();
		}

		/// <summary>
		/// Keeps whatever Control the form already had and only resets the input type.
		/// </summary>
		public static void Show()
		{
			KeyboardForm.Instance.InputType = InputType.Alpha;
			KeyboardForm.Instance.Show();
		}

		public static void Show(Control control)
		{
			KeyboardForm.Instance.Control = control;
			KeyboardForm.Instance.InputType = InputType.Alpha;
			KeyboardForm.Instance.Show();
		}

		public static void Show(Control control, InputType inputType)
		{
			KeyboardForm.Instance.Control = control;
			KeyboardForm.Instance.InputType = inputType;
			KeyboardForm.Instance.Show();
		}

		#endregion

		#region Private Methods

		private static void Instance_Hidden(object sender, EventArgs e)
		{
			if (Hidden != null)
			{
				Hidden(KeyboardForm.Instance, EventArgs.Empty);
			}
		}

		private static void Instance_Shown(object sender, EventArgs e)
		{
			if (Shown != null)
			{
				Shown(KeyboardForm.Instance, EventArgs.Empty);
			}
		}

		#endregion
	}
}
