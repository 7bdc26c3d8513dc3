/*
 * Presents a numeric-target test screen: the operator types a desired value, which is
 * range-checked against the min and max labels before the NewVaule event passes it on. The +/-
 * buttons raise IncrementValue and DecrementValue. A hidden list, shown on first use, displays
 * associated datapoints. Scroll start and end raise unsubscribe and subscribe events so listeners
 * can re-query the rows currently on screen.
 */
using OpenNETCF.IoC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.TouchControls;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Controls;
using Dorvodor.Prolink.Infrastructure;
using Dorvodor.Ultra.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;

namespace Dorvodor.Prolink.Generic.Views
{
	public partial class GenericNumericTickTestView : GenericView, INumericTickTestView
	{
		#region Events

		public event EventHandler DecrementValue;
		public event EventHandler IncrementValue;
		public event EventHandler<GenericEventArgs<string>> NewVaule;
		public event EventHandler SubscribeAssociatedDataPoints;
		public event EventHandler UnsubscribeAssociatedDatapoints;

		#endregion

		/// <summary>
		/// Set from outside through TestRunning; while true, tapping the text box shows a hint
		/// instead of clearing it.
		/// </summary>
		private bool testRunning;

		public GenericNumericTickTestView()
		{
			InitializeComponent();
		}

		#region Properties

		/// <summary>
		/// Holds the last value taken from the text box; Checkbounds parses this rather than the
		/// box itself.
		/// </summary>
		public string strNewValue = string.Empty;

		public bool TextBoxEnabled
		{
			get { return newTxtValueBox.Enabled; }
			set { newTxtValueBox.Enabled = value; }
		}

		public bool PlusButtonEnabled
		{
			get { return buttonIncrement.Enabled; }
			set { buttonIncrement.Enabled = value; }
		}

		public bool MinusButtonEnabled
		{
			get { return buttonDecrement.Enabled; }
			set { buttonDecrement.Enabled = value; }
		}

		public string TextBoxText
		{
			get { return newTxtValueBox.Text; }
			set { newTxtValueBox.Text = value; }
		}

		public string TestStatus
		{
			get { return labelStatusText.Text; }
			set { labelStatusText.Text = value; }
		}

		public bool TestRunning
		{
			get { return testRunning; }
			set { testRunning = value; }
		}
		
		#endregion

		#region Privates

		/// <summary>
		/// Matches by Id, not reference, so a different Datapoint instance with the same Id counts
		/// as present.
		/// </summary>
		private bool DatapointIsInList(Datapoint datapoint)
		{
			var listItem = AssociatedParameters.Items.FirstOrDefault(item => ((Datapoint)item.Tag).Id== datapoint.Id);
			if (listItem != null)
				return true;
			return false;
		}

		/// <summary>
		/// Adds one row per Id; a repeat Id is ignored. The list stays hidden until the first row
		/// is added.
		/// </summary>
		public void ShowParameters(Datapoint datapoint)
		{
			if (DatapointIsInList(datapoint))
				return;

			if(!AssociatedParameters.Visible)
				AssociatedParameters.Visible = true;

			AssociatedParameters.BeginUpdate();

			ProlinkListItem item = new ProlinkListItem(datapoint.LongDescription) { ShowSeparator = true,Tag = datapoint };
			ProlinkListSubItem subItem = new ProlinkListSubItem();
			subItem.Text = datapoint.ValueWithUnit;
			item.SubItems.Add(subItem);
			AssociatedParameters.Items.Add(item);
			AssociatedParameters.EndUpdate();
		}

		/// <summary>
		/// Returns only the rows from TopIndex to BottomIndex, so rows scrolled out of view are
		/// left out.
		/// </summary>
		public IList<Datapoint> GetDatapointsToSubscribe()
		{
			IList<Datapoint> list = new List<Datapoint>();
			int top = AssociatedParameters.TopIndex;
			int bottom = AssociatedParameters.BottomIndex;
			for (int i = top; i <= bottom; i++)
			{
				list.Add(AssociatedParameters.Items[i].Tag as Datapoint);
			}
			return list;
		}

		/// <summary>
		/// Searches only the visible rows, so a listed datapoint that is scrolled out of view keeps
		/// its old text. The loop stops at the first row with a matching Id.
		/// </summary>
		public void UpdateDatapointValues(Datapoint datapoint)
		{
			if (!DatapointIsInList(datapoint))
				return;

			int top = AssociatedParameters.TopIndex;
			int bottom = AssociatedParameters.BottomIndex;
			for (int i = top; i <= bottom; i++)
			{
				var item = AssociatedParameters.Items[i];
				var tag = item.Tag as Datapoint;
				if (tag == null) continue;
				if (tag.Id != datapoint.Id) continue;
				item.SubItems[1].Text = datapoint.ValueWithUnit;
				break;
			}
		}

		public void UpdateMinMaxValues(string minVal, string maxVal, string units)
		{
			maxlbl.Text = maxVal;
			minlbl.Text = minVal;
			unitLbl.Text = units;
		}

		/// <summary>
		/// Returns true with no range check when either bound is empty or "N/A". Otherwise it
		/// parses all three strings as double and checks min &lt;= value &lt;= max inclusively. For
		/// example, min "0", max "100", value "150" gives false. An unparsable string also gives
		/// false.
		/// </summary>
		private bool Checkbounds()
		{
			try
			{
				string max = maxlbl.Text;
				string min = minlbl.Text;
				if (string.IsNullOrEmpty(max) || string.IsNullOrEmpty(min) || max == "N/A" || min == "N/A")
					return true;
				double dNewValue = double.Parse(strNewValue);
				double dMax = double.Parse(max);
				double dMin = double.Parse(min);
				if (dNewValue >= dMin && dNewValue <= dMax)
					return true;
			}
			catch (FormatException)
			{
				return false;
			}
			return false;
		}


		#endregion

		#region EventHandler

		/// <summary>
		/// Checks run in order: empty input is rejected first, then range; only a value passing
		/// both is raised through NewVaule.
		/// </summary>
		protected override void buttonStartTest_Click(object sender, EventArgs e)
		{
			Keyboard.Hide();

			labelStatusText.Text = string.Empty;
			strNewValue = newTxtValueBox.Text;
			
			if (strNewValue == string.Empty)
			{
				ShowMessage("Error: No data entered.");
				return;
			}

			if(!Checkbounds())
			{
				ShowMessage("Error: Value out of range.");
				// An out-of-range entry is cleared so the operator must type a new one.
				newTxtValueBox.Text = string.Empty;
				return;
			}

			if (NewVaule != null)
				NewVaule(this, new GenericEventArgs<string>(strNewValue));
		}

		private void buttonDecrement_Click(object sender, EventArgs e)
		{
			if (DecrementValue != null)
				DecrementValue(this, e);
		}

		private void buttonIncrement_Click(object sender, EventArgs e)
		{
			if (IncrementValue != null)
				IncrementValue(this, e);
		}

		private void prolinkTextBox1_KeyUp(object sender, KeyEventArgs e)
		{
			string strNewVal = string.Empty;
			strNewVal = newTxtValueBox.Text;

			if (!string.IsNullOrEmpty(strNewVal) && strNewVal.Length > 1)
			{
				if(strNewVal == "-")
				{
					double tmp;
					if (!ParseHelper.TryParse(strNewVal, out tmp))
					{
						ShowMessage("Error: Invalid input.");
						return;
					}
					strNewValue = strNewVal;
				}
			}
		}

		/// <summary>
		/// Allows backspace, '-', '.' and any char.IsNumber character. Every other key is
		/// suppressed by setting Handled and a message is shown.
		/// </summary>
		private void prolinkTextBox1_KeyPress(object sender, KeyPressEventArgs e)
		{
			switch(e.KeyChar)
			{
				case (char)Keys.Back:
					break;
				case '-':
					break;
				case '.':
					break;
				default:
					if (!Char.IsNumber(e.KeyChar))
					{
						e.Handled = true;
						ShowMessage("Enter numeric values.");
						break;
					}
					break;
			}

		}
		
		/// <summary>
		/// When no test is running, the box, status and strNewValue are reset and Start and Quit
		/// are enabled before the numeric keyboard appears.
		/// </summary>
		private void prolinkTextBox1_Click(object sender, EventArgs e)
		{
			if (TestRunning)
			{
				ShowMessage("use arrow buttons to change desired value while test is running");
				return;
			}
			newTxtValueBox.Text = string.Empty;
			Keyboard.Show(newTxtValueBox, InputType.Number);
			QuitButtonEnabled = true;
			StartButtonEnabled = true;
			labelStatusText.Text = string.Empty;
			strNewValue = string.Empty;
		}

		/// <summary>
		/// Raised with a null sender so the datapoints on screen can be released while the list
		/// moves.
		/// </summary>
		private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
		{
			if (UnsubscribeAssociatedDatapoints != null)
				UnsubscribeAssociatedDatapoints(null, EventArgs.Empty);
		}

		/// <summary>
		/// After scrolling stops, listeners can resubscribe to the rows GetDatapointsToSubscribe
		/// now reports.
		/// </summary>
		private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
		{
			if (SubscribeAssociatedDataPoints != null)
				SubscribeAssociatedDataPoints(null, EventArgs.Empty);
		}

		private void Info_Click(object sender, EventArgs e)
		{
			OnShowInfoText();
		}

		#endregion
	}
}
