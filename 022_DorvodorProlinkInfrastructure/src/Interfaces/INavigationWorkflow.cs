/*
 * Navigation contract: go back, optionally within a given workspace, or go to a named view with an
 * argument.
 */
using System;
using OpenNETCF.IoC.UI;

namespace Dorvodor.Prolink.Infrastructure.Interfaces
{
    public interface INavigationWorkflow
    {
        void NavigateBack();
        void NavigateBack(IWorkspace workspace);
        void NavigateTo(String view, Object argument, Boolean disposeViewsAboveTarget);
    }
}
