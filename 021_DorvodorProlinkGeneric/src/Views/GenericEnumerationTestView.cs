namespace Dorvodor.Prolink.Generic.Views
{
   using System;
   using System.Collections.Generic;
   using System.Windows.Forms;
   using Dorvodor.Presenter.Generic.Views;
   using Dorvodor.Presenter.Plugin.Base.Model;
   using Dorvodor.Presenter.Plugin.Base.Views;
   using Dorvodor.Prolink.Controls;
   using Dorvodor.IQ.Xvds;

   /// <summary>
   /// The generic view for enumerating tests.
   /// </summary>
   public partial class GenericEnumerationTestView : Dorvodor.Ultra.Plugin.Base.Views.GenericView, IEnumerationTestView
   {
      /// <summary>
      /// Initializes a new instance of the GenericEnumerationTestView class.
      /// </summary>
      public GenericEnumerationTestView()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Occurs when an enumerated item value is selected for testing.
      /// </summary>
      public event EventHandler<OpenNETCF.IoC.GenericEventArgs<EnumItem>> ItemSelected;
      
      /// <summary>
      /// Occurs when the view is requested to subscribe to its set of associated data points.
      /// </summary>
      public event EventHandler SubscribeAssociatedDataPoints;

      /// <summary>
      /// Occurs when the view is requested to unsubscribe from its set of associated data points.
      /// </summary>
      public event EventHandler UnsubscribeAssociatedDatapoints;

      public event EventHandler StopPreconditionHandlingAfterEnteringTheTest;

      /// <summary>
      /// Updates the buttons and other controls depending on the selected item
      /// </summary>
      private void UpdateView()
      {
          ProlinkListItem item;

          if( (item = prolinkComboBox1.SelectedItem) != null)
          {
              // Start is enabled only when the picked entry's text differs from the shown current
              // value, so re-sending the value already in place is blocked; with no selection it
              // stays enabled.
              StartButtonEnabled = item.ToString() != labelCurrentValue.Text;
          }
          else StartButtonEnabled = true;
      }

      /// <summary>
      /// Gets or sets the datapoint description shown on the test panel.
      /// </summary>
      public string DatapointDescription
      {
          get { return specialTestPanel1.Text; }
          set { specialTestPanel1.Text = value; }
      }

      /// <summary>
      /// The status text of the testing.
      /// </summary>
      public string TestStatus
      {
          get { return labelStatusText.Text; }
          set { labelStatusText.Text = value; }
      }

      /// <summary>
      /// Stops the precondition handling.
      /// </summary>
      public void StopPreconditionHandling()
      {
          // Raised with null event args.
          StopPreconditionHandlingAfterEnteringTheTest(this, null);
      }

      /// <summary>
      /// Sets the items to display in the view.
      /// </summary>
      /// <param name="items">The collection of items to select.</param>
      public void SetDisplayedItems(IEnumerable<EnumItem> items)
      {
         prolinkComboBox1.BeginUpdate();
         // Old entries are always removed; a null collection leaves the list empty.
         prolinkComboBox1.Items.Clear();

         if (items != null)
         {
            foreach (EnumItem item in items)
            {
               ProlinkListItem prolinkListItem = new ProlinkListItem(item.Value);
               // The Tag holds the EnumItem so the start click can pass it back through
               // ItemSelected.
               prolinkListItem.Tag = item;
               prolinkComboBox1.Items.Add(prolinkListItem);
            }
         }

         prolinkComboBox1.EndUpdate();

         // An empty list leaves nothing selected.
         if (prolinkComboBox1.Items.Count > 0)
         {
            prolinkComboBox1.SelectedIndex = 0;
         }
      }

      public void ShowParameters(IList<Datapoint> datapoints)
      {
          AssociatedParameters.BeginUpdate();
          // Rows are appended and the list is not cleared, so each call adds to the rows already
          // shown.
          foreach (Datapoint datapoint in datapoints)
          {
              // Refreshes the description and display value before LongDescription and
              // ValueWithUnit are read below.
              datapoint.UpdateAttributes(DatapointAttributes.LongDescription | DatapointAttributes.ValueForDisplay);
              ProlinkListItem valuelistItem = new ProlinkListItem(datapoint.LongDescription);
              valuelistItem.ShowSeparator = true;
              valuelistItem.Tag = datapoint;
              ProlinkListSubItem listItem2 = new ProlinkListSubItem();
              listItem2.Text = datapoint.ValueWithUnit;
              valuelistItem.SubItems.Add(listItem2);
              this.AssociatedParameters.Items.Add(valuelistItem);
          }
          AssociatedParameters.EndUpdate();
      }

      public IList<Datapoint> GetDatapointsToSubscribe()
      {
          IList<Datapoint> datapoints = new List<Datapoint>();

          // Only the rows from TopIndex to BottomIndex, both ends included, are collected. Rows
          // whose Tag is not a Datapoint are skipped.
          int top = this.AssociatedParameters.TopIndex;
          int bottom = this.AssociatedParameters.BottomIndex;

          for (int i = top; i <= bottom; i++)
          {
              Datapoint datapoint = this.AssociatedParameters.Items[i].Tag as Datapoint;
              if (datapoint != null)
                  datapoints.Add(datapoint);
          }
          return datapoints; 
      }

      public void UpdateDatapointValues(Datapoint datapoint)
      {
          int top = this.AssociatedParameters.TopIndex;
          int bottom = this.AssociatedParameters.BottomIndex;

          // Only visible rows are searched, matching what GetDatapointsToSubscribe returns; a
          // value for a row that is off screen is dropped.
          for (int i = top; i <= bottom; i++)
          {
              Datapoint temp = this.AssociatedParameters.Items[i].Tag as Datapoint;
              if (temp != null && temp.Id == datapoint.Id)
              {
                  // Index 1 is the Value column, the sub item added in ShowParameters.
                  int columnIndex = 1;
                  this.AssociatedParameters.Items[i].SubItems[columnIndex].Text = datapoint.ValueWithUnit;
                  // Only the first visible row with the same Id is updated.
                  break;
              }
          }
      }

      /// <summary>
      /// Gets the current value text.
      /// </summary>
      public string CurrentValueText
      {
          get
          {
              return labelCurrentValue.Text;
          }

          set
          {
              labelCurrentValue.Text = value;
          }
      }

      /// <summary>
      /// Gets the label Associated with Current Value and Unit.
      /// </summary>
      public string CurrentValueHeaderText
      {
          get
          {
              return this.prolinkLabel1.Text;
          }

          set
          {
              prolinkLabel1.Text = value;
          }
      }

      /// <summary>
      /// Gets the text Associated with New Value.
      /// </summary>
      public string NewValueText
      {
          get
          {
              return this.prolinkLabel2.Text;
          }

          set
          {
              prolinkLabel2.Text = value;
          }
      }

      /// <summary>
      /// Gets a value indicating whether the current value is visible.
      /// </summary>
      public bool CurrentValueVisibility
      {
          get { return this.labelCurrentValue.Visible; }
          set { labelCurrentValue.Visible = value; }
      }

      /// <summary>
      /// Gets a value indicating whether the current value header is visible.
      /// </summary>
      public bool CurrentValueHeaderVisibility
      {
          get { return this.prolinkLabel1.Visible; }
          set { prolinkLabel1.Visible = value; }
      }

      /// <summary>
      /// Gets a value indicating whether the new value label is visible.
      /// </summary>
      public bool NewValueVisibility
      {
          get { return this.prolinkLabel2.Visible; }
          set { prolinkLabel2.Visible = value; }
      }

      /// <summary>
      /// Method that processes the various conditions for this view.
      /// </summary>
      /// <param name="command">VIEW command.</param>
      /// <param name="data">current value.</param>
      /// <returns>1</returns>
      public new int ProcessWorkItem(short command, string[] data)
      {
          int returnValue = 1;
          // Returns 1 for every command, unknown ones included. Each handled command reads only
          // data[0], so data needs at least one element.
          switch ((ExtendedTestCommands)command)
          {
              case ExtendedTestCommands.SetTestStatus:
                  labelStatusText.Text = data[0];
                  break;
              case ExtendedTestCommands.SetStartButtonEnable:
                  // "0" disables and any other integer enables, so "2" or "-1" both enable; text
                  // that is not an integer makes int.Parse throw.
                  StartButtonEnabled = int.Parse(data[0]) == 0 ? false : true;
                  break;
              case ExtendedTestCommands.SetQuitButtonEnable:
                  QuitButtonEnabled = int.Parse(data[0]) == 0 ? false : true;
                  break;
              case ExtendedTestCommands.SetStartButtonText:
                  StartButtonText = data[0];
                  break;
              case ExtendedTestCommands.SetQuitButtonText:
                  QuitButtonText = data[0];
                  break;
              default:
                  break;
          }
          return returnValue;
      }

      protected override void buttonStartTest_Click(object sender, EventArgs e)
      {
          // IsStart is set even when nothing is selected and no ItemSelected event is raised.
          IsStart = true;
          if (prolinkComboBox1.SelectedItem != null)
          {
              ProlinkListItem lstItem = prolinkComboBox1.SelectedItem;

              EnumItem item = lstItem.Tag as EnumItem;

              if (ItemSelected != null)
              {
                  ItemSelected(this, new OpenNETCF.IoC.GenericEventArgs<EnumItem>(item));
              }
          } 
      }

      private void prolinkComboBox1_SelectedIndexChanged(object sender, EventArgs e)
      {
          UpdateView();
      }

      /// <summary>
      /// Scrolling drops the subscriptions, and the scroll end requests them again, so the visible
      /// range can be read afresh through GetDatapointsToSubscribe.
      /// </summary>
      private void AssociatedParameters_VerticalScrollStarted(object sender, EventArgs e)
      {
          UnsubscribeAssociatedDatapoints(this, e);
      }

      private void AssociatedParameters_VerticalScrollEnded(object sender, EventArgs e)
      {
          SubscribeAssociatedDataPoints(this, e);
      }

      private void Info_Click(object sender, EventArgs e)
      {
          OnShowInfoText();
      }
   }
}
