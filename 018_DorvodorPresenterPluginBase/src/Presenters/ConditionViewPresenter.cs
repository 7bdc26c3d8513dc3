/*
 * Connects a condition view to a module. The presenter holds the condition list, pushes it to the
 * view when it is set, and quits the test when the view's quit button is clicked. When the view is
 * disposed, the presenter removes itself from RootWorkItem.Items, and Dispose closes the view.
 */
using System;
using System.Collections.Generic;
using Dorvodor.Presenter.Plugin.Base.Model;

using Dorvodor.Presenter.Plugin.Base.Views;
using Dorvodor.IQ.Xvds;
using OpenNETCF.IoC;

namespace Dorvodor.Presenter.Plugin.Base.Presenters
{
    /// <summary>
    /// Conditional View Presenter
    /// </summary>
    public class ConditionViewPresenter
    {
        private Module module;
        private IConditionView view;
        private List<ConditionalValue> conditionalValues = new List<ConditionalValue>();

        public ConditionViewPresenter(Module module, IConditionView view)
        {
            this.module = module;
            this.view = view;
            this.view.QuitTestButtonClicked += view_NavigateBack;
            this.view.Disposed += view_Disposed;
        }

        public List<ConditionalValue> ConditionalValues
        {
            get
            {
                return conditionalValues;
            }
            set
            {
                conditionalValues = value;
                // The view is updated through RootWorkItem.Invoke, and the view is checked for
                // null inside that call, not before it.
                RootWorkItem.Invoke(new Action(() =>
                {
                    if (view != null)
                    {
                        view.SetConditionalValues(conditionalValues);
                    }
                }));
            }
        }

        private void view_Disposed(object sender, EventArgs e)
        {
            // Removing the presenter here drops the container's reference once its view is gone.
            RootWorkItem.Items.Remove(this);
        }

        private void view_NavigateBack(object sender, EventArgs e)
        {
            Utility.QuitTest(module, null);
        }

        public void Dispose()
        {
            // An empty list is left in place; only a non-empty list is cleared and set to null.
            if(conditionalValues != null && conditionalValues.Count > 0)
            {
                conditionalValues.Clear();
                conditionalValues = null;
            }

            RootWorkItem.Invoke(new Action(() =>
            {
                Utility.CloseView(view);
            }));
        }
    }
}
