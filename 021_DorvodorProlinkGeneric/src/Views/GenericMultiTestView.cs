/*
 * Drives a multi-test screen made of a selectable-test combobox, a status label, a progress bar
 * and a list of associated parameters. Framework commands arrive through ProcessWorkItem, which
 * switches on ExtendedTestCommands, updates the matching control and returns how many data entries
 * it consumed. The start button packs the chosen test's tag into MultiTestEventArgs and raises
 * StartTestButtonClicked. Parameter rows keep their Datapoint in the item Tag, so ShowParameters
 * fills them, GetDatapointsToSubscribe reads the visible ones back, UpdateDatapointValues writes
 * new values into them, and the scroll handlers raise unsubscribe and subscribe events around
 * scrolling. DoFinalControlChanges only acts on the counts it finds, so it has effect only once
 * tests and parameters are loaded.
 */
#region Using Directives

using System;
using System.Drawing;

using Dorvodor.IQ.Xvds;
using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.Presenter.Generic.Views;
using Dorvodor.IQ.TouchControls;
using Dorvodor.Prolink.Controls;
using Dorvodor.Presenter.Plugin.Base.Model;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;

#endregion // Using Directives

namespace Dorvodor.Prolink.Generic.Views
{
    #region Public Interface - IMultiTestView
    
	public partial class GenericMultiTestView : Dorvodor.Ultra.Plugin.Base.Views.GenericView, IMultiTestView
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public GenericMultiTestView()
        {
            InitializeComponent();
			
			// The parameter list stays hidden until ShowParameters makes it visible.
			this.AssociatedParameters.Visible=false;
        }

        /// <summary>
        /// StartTestButtonClicked Event
        /// </summary>
        public event System.EventHandler StartTestButtonClicked;

        /// <summary>
        /// Raised when list scrolling ends, with this view as sender.
        /// </summary>
        public event EventHandler SubscribeAssociatedDataPoints;

        /// <summary>
        /// Raised when list scrolling starts, with this view as sender.
        /// </summary>
        public event EventHandler UnsubscribeAssociatedDatapoints;

        /// <summary>
        /// 重写开始测试的按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void buttonStartTest_Click(object sender, EventArgs e)
        {
            // The args carry the selected item's tag as a string. That is the add-order index for
            // tests added by command, or the caller's key for ComboBoxAddItem. When the combobox
            // is hidden the args stay empty.
            MultiTestEventArgs args = new MultiTestEventArgs();
                if (comboboxSelectableTests.Visible)
                {
                    args.Add(comboboxSelectableTests.SelectedItem.Tag.ToString());
                }

            if (StartTestButtonClicked != null)
            {
                StartTestButtonClicked(sender, args);
            }
        }

        /// <summary>
        /// Scrolling ends here, so the rows now between TopIndex and BottomIndex are the ones a
        /// listener can subscribe through GetDatapointsToSubscribe.
        /// </summary>
        private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
        {
            this.SubscribeAssociatedDataPoints(this, e);
        }

        /// <summary>
        /// Unsubscribing when scrolling starts pairs with the subscribe raised when it ends.
        /// </summary>
        private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
        {
            this.UnsubscribeAssociatedDatapoints(this, e);
        }

        private void Info_Click(object sender, EventArgs e)
        {
            base.OnShowInfoText();
        }

        /// <summary>Perform any additional processing that must be done after
        ///                      all resources are loaded from the plugin.
        /// </summary>
        public void DoFinalControlChanges()
        {
			// The resource base name is the executing assembly's name plus ".ErrorText". The keys
			// AvailableTest, NoDefaultAssociatedParams and NoDefaultAssociatedValue are looked up
			// there.
			string resManagerName=Assembly.GetExecutingAssembly().GetName().Name+".ErrorText";

			ResourceManager rm=new ResourceManager(resManagerName,Assembly.GetExecutingAssembly());

			// With exactly one test there is nothing to choose, so the combobox is swapped for a
			// fixed label showing that test.
			if(comboboxSelectableTests.Items.Count==1)
			{
				//删除Combobox，自己做一个label控件，因为要兼容之前的plugin
            	// replace the available tests combobox with a set-in-stone text label
				this.labelHeaderSelectableTests.Text=rm.GetString("AvailableTest");

				// The label copies the combobox's position and bounds size so it occupies the same
				// spot. SelectedItem is set because adding the first item selects index 0.
				Point p=comboboxSelectableTests.Location;
            	Point location=new Point(p.X,comboboxSelectableTests.Location.Y);

            	int height= comboboxSelectableTests.Bounds.Height;

            	int width = comboboxSelectableTests.Bounds.Width;

            	string testText = comboboxSelectableTests.SelectedItem.Text;

            	this.specialTestPanel1.Controls.Remove(this.comboboxSelectableTests);

            	ProlinkLabel temp=new ProlinkLabel();

            	temp.Text=testText;

            	temp.Location =location;

            	temp.Width=   width;

            	temp.Height = height;

            	temp.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);

            	this.specialTestPanel1.Controls.Add(temp);
			}

			// The placeholder row has a null Tag. GetDatapointsToSubscribe therefore yields a null
			// entry for it, and UpdateDatapointValues skips it.
			if(AssociatedParameters.Items.Count==0)
			{
				AssociatedParameters.BeginUpdate(); // save a gazillion redraws
                ProlinkListItem i = new ProlinkListItem(rm.GetString("NoDefaultAssociatedParams"));
                i.ShowSeparator = true;
                i.Tag = null;

                ProlinkListSubItem j = new ProlinkListSubItem();
                j.Text = rm.GetString("NoDefaultAssociatedValue");

                i.SubItems.Add(j);
                AssociatedParameters.Items.Add(i);   // populate the associated parameters list with a blank entry
                
                AssociatedParameters.EndUpdate(); // re-enable redrawing
			}
        }

        /// <summary>ComboBoxAddItem</summary>
        public void ComboBoxAddItem(string text, short key)
        {
            ProlinkListItem item = new ProlinkListItem();
            item.Text = text;
            // The key is stored boxed in Tag. buttonStartTest_Click later sends its ToString.
            item.Tag = key;     // use the integer key to keep track of which test it is, i.e. Data Log

            comboboxSelectableTests.Items.Add(item);

            // Only the first item added is selected and focused, so later additions leave the
            // user's choice alone.
            if (1 == this.comboboxSelectableTests.Items.Count)
            {
                comboboxSelectableTests.SelectedIndex = 0;
                comboboxSelectableTests.Focus();
            }
        }
        #endregion
        #region Interface Members

        /// <summary>Handles the user events passed from the framework </summary>
        public int ProcessWorkItem(short command, string[] data)
        {
            // The result tells the caller how many entries of data this command used. Only a
            // complete progress-bar command reports 3. If it has fewer than three values, nothing
            // changes and 1 is returned.
            int bytesParsed = 1; // for most commands, we only use 1 byte for the command

            switch ((ExtendedTestCommands)command)
            {
                case ExtendedTestCommands.SetStartButtonText:
                    StartButtonText = data[0];
                    break;

                case ExtendedTestCommands.SetQuitButtonText:
                    QuitButtonText = data[0];
                    break;

                case ExtendedTestCommands.SetTestStatus:    //change text in textbox
                    SetLabelTestStatus(data[0]);
                    break;

                case ExtendedTestCommands.SetStartButtonEnableState:
                    // Any non-zero value enables the button; only "0" disables it.
                    StartButtonEnabled = (int.Parse(data[0]) == 0) ? false : true;
                    break;

                case ExtendedTestCommands.SetQuitButtonEnableState:
                    QuitButtonEnabled = (int.Parse(data[0]) == 0) ? false : true;
                    break;

                case ExtendedTestCommands.AddSelectableTest:
                    {
                        string text = data[0];

                        ProlinkListItem item = new ProlinkListItem();
                        item.Text = text;
                        // The tag is the item count before adding, so tests are numbered 0, 1, 2
                        // in the order they arrive. For example, the third test gets tag 2, and
                        // starting it sends "2".
                        item.Tag = comboboxSelectableTests.Items.Count; // use the integer key to keep track of which test it is, i.e. Data Log

                        comboboxSelectableTests.Items.Add(item);

                        if (1 == this.comboboxSelectableTests.Items.Count)
                        {
                            comboboxSelectableTests.SelectedIndex = 0;
                            comboboxSelectableTests.Focus();
                        }
                    }
                    break;

                case ExtendedTestCommands.SetProgressBarProperties:
                    if (data.Length >= 3)
                    {
                        int max = int.Parse(data[0]);
                        int min = int.Parse(data[1]);
                        int val = int.Parse(data[2]);

                        // Maximum is set before Minimum. The value is applied only when it lies in
                        // the new range; for max 100, min 0 and value 150, the bar keeps its
                        // previous value.
                        this.barProgress.Maximum = max;
                        this.barProgress.Minimum = min;
                        if (val >= this.barProgress.Minimum && val <= this.barProgress.Maximum)
                        {
                            this.barProgress.Value = val;
                        }
                        bytesParsed = 3;
                    }
                    break;

                case ExtendedTestCommands.SetProgressBarEnableState:
                    barProgress.Visible = (int.Parse(data[0]) == 0) ? false : true;
                    break;

                case ExtendedTestCommands.SetComboboxEnableState:
                    {
                        // The sense here is the reverse of the other state commands: "1" disables
                        // the combobox and any other number enables it.
                        int iComboBoxState = int.Parse(data[0]);
                        bool disabled = (iComboBoxState == 1);
                        comboboxSelectableTests.Enabled = !disabled;
                    }
                    break;

                case ExtendedTestCommands.SetComboboxVisibility:
                    {
                        // The header label is hidden and shown together with the combobox, so no
                        // orphan caption remains.
                        bool visible = (int.Parse(data[0]) == 0) ? false : true;
                        comboboxSelectableTests.Visible = visible;
                        labelHeaderSelectableTests.Visible = visible;
                    }
                    break;
            }
            return bytesParsed;
        }

        /// <param name="text"></param>
        public void SetLabelTestStatus(string text)
        {
            this.labelTestStatus.Text = text;
        }

        /// <param name="datapoint"></param>
        public void UpdateDatapointValues(Datapoint datapoint)
        {
            // Only the rows currently on screen are searched, so a datapoint scrolled out of view
            // keeps its old text. The loop stops at the first row whose Datapoint Id matches.
            int startIndex = this.AssociatedParameters.TopIndex;
            int endIndex = this.AssociatedParameters.BottomIndex;
            int itemIndex = startIndex;
            while (endIndex >= itemIndex)
            {
                // get the prolink list item...
                ProlinkListItem item = this.AssociatedParameters.Items[itemIndex];
                // get the datapoint...
                Datapoint dataPoint = item.Tag as Datapoint;
                if (null != dataPoint)
                {
                    // match...?
                    if (dataPoint.Id == datapoint.Id)
                    {
                        // fill in value
                        item.SubItems[1].Text = datapoint.ValueWithUnit;
                        // done
                        break;
                    }
                }
                // next
                ++itemIndex;
            }
            return;
        }

        /// <summary>
        /// Gets the list of datapoints to subscribe for the visible rows of the associated parameters list.
        /// </summary>
        public IList<Datapoint> GetDatapointsToSubscribe()
        {
            // With no items the list comes back empty. Otherwise it holds one entry per visible
            // row, in order, and rows without a Datapoint tag give null.
            IList<Datapoint> list = new List<Datapoint>();
            if (this.AssociatedParameters.Items.Count > 0)
            {
                int itemIndex = this.AssociatedParameters.TopIndex;
                int endIndex = this.AssociatedParameters.BottomIndex;
                while (endIndex >= itemIndex)
                {
                    list.Add(this.AssociatedParameters.Items[itemIndex].Tag as Datapoint);
                    ++itemIndex;
                }
            }
            return list;
        }

        /// <param name="datapoints"></param>
        public void ShowParameters(List<Datapoint> datapoints)
        {
            // The list is cleared and rebuilt between BeginUpdate and EndUpdate. An empty
            // datapoints list leaves it visible but with no rows.
            AssociatedParameters.Visible = true;
            AssociatedParameters.BeginUpdate(); // save a gazillion redraws
            // initially clear the list
            this.AssociatedParameters.Items.Clear();
            // for each datapoint...
            foreach (Datapoint datapoint in datapoints)
            {
                ProlinkListItem i = new ProlinkListItem(datapoint.LongDescription);
                i.ShowSeparator = true;
                // The subscribe and update methods find each row's Datapoint through this Tag.
                i.Tag = datapoint; // keep datapoint around to easily subscribe to it later.

                ProlinkListSubItem j = new ProlinkListSubItem();
                j.Text = datapoint.ValueWithUnit;

                i.SubItems.Add(j);
                this.AssociatedParameters.Items.Add(i);
            }
            AssociatedParameters.EndUpdate(); // re-enable redrawing
        }

        #endregion // Interface Functions
    }
}
