/*
 * Maps a view key to a smart part, fills that part from the loosely typed argument and shows it in
 * the given workspace. Each known key fetches its view from the root work item's smart parts under
 * that same key. The condition view also needs a presenter, which is looked up in the root items
 * and registered there on first use. The return value tells whether the key was recognised and a
 * part was shown.
 */
using System.Collections.Generic;
using Dorvodor.Ultra.Plugin.Base.Views;
using Dorvodor.Presenter.Plugin.Base.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.Presenter.Plugin.Base.Presenters;
using OpenNETCF.IoC;
using Dorvodor.Presenter.Plugin.Base.Model;
using Dorvodor.IQ.Xvds;
using Dorvodor.Prolink.Infrastructure;

namespace Dorvodor.Ultra.Plugin.Base
{
    public class BaseNavigationWorkflow
    {
        public static bool NavigateTo(Module module, IWorkspace workspace, string view, object argument)
        {
            ISmartPart part = null;
            switch (view)
            {
                case "view:infoscreenview":
                    InfoScreenView infoScreenView = RootWorkItem.SmartParts.GetOrCreate<InfoScreenView>("view:infoscreenview");
                    InfoTextModel infoItm = argument as InfoTextModel;
                    // A null or mismatched argument skips the copy, leaving the view's current
                    // InfoText and test fields as they are.
                    if (infoItm != null)
                    {
                        infoScreenView.InfoText = infoItm.Html;
                        infoScreenView.TestId = infoItm.TestId;
                        infoScreenView.TestName = infoItm.TestName;
                    }
                    part = infoScreenView;
                    break;
                
                case "view:associatedparameterview":
                    AssociatedParameterView apv = RootWorkItem.SmartParts.GetOrCreate<AssociatedParameterView>("view:associatedparameterview");
                    AssociatedParamModel apMdl = argument as AssociatedParamModel;
                    if (apMdl != null)
                    {
                        apv.Datapoints = apMdl.Datapoints;
                        apv.TestName = apMdl.TestName;
                    }
                    
                    part = apv;
                    break;

                case "view:conditionview":
                    ConditionView cv = RootWorkItem.SmartParts.GetOrCreate<ConditionView>("view:conditionview");
                    ConditionViewPresenter cvp = RootWorkItem.Items.Get<ConditionViewPresenter>("presenter:conditionview");
                    // A presenter is created only when none is registered, so later navigations
                    // reuse the first one, built with the first module and view.
                    if (cvp == null)
                    {
                        cvp = new ConditionViewPresenter(module, cv);
                        RootWorkItem.Items.Add(cvp, "presenter:conditionview");
                    }
                    // This is assigned even when the cast fails, so an argument of another type
                    // sets the values to null.
                    cvp.ConditionalValues = argument as List<ConditionalValue>;
                    part = cv;
                    break;

                default:
                    break;
            }

            // Unknown keys leave part null, so nothing is shown and false is returned.
            if (null != part)
            {
                workspace.Show(part);
                return true;
            }
            return false;
        }
    }
}
