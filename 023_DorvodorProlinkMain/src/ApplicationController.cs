/*
 * Static navigation facade: one workflow object is registered, and every later back or forward
 * navigation request is forwarded to it. The argument of the latest forward navigation is kept for
 * the destination to read. Register must run before any navigation call, because each navigation
 * method throws InvalidOperationException while no workflow is stored.
 */
namespace Dorvodor.Prolink.Main
{
    #region -- using directives --

    using System;
    using Dorvodor.Prolink.Infrastructure.Interfaces;
    using OpenNETCF.IoC.UI;

    #endregion

    public static class ApplicationController
    {
        /// <summary>
        /// A reference to the INavigationWorkflow that is currently executing.
        /// </summary>
        private static INavigationWorkflow instance;

        /// <summary>
        /// Gets the current argument data.
        /// </summary>
        public static object Argument { get; private set; }
        
        public static void Register(INavigationWorkflow service)
        {
            if (service == null)
                throw new ArgumentNullException();

            // A later call replaces the stored workflow, so navigation always goes to the most
            // recently registered one.
            instance = service;
        }

        #region -- Back Navigation --

        public static void NavigateBack()
        {
            if (instance == null)
                throw new InvalidOperationException();

            instance.NavigateBack();
        }

        public static void NavigateBack(IWorkspace workspace)
        {
            if (instance == null)
                throw new InvalidOperationException();

            if (workspace == null)
                throw new ArgumentNullException();

            instance.NavigateBack(workspace);
        }

        #endregion

        #region -- To Navigation --

        public static void NavigateTo(string view)
        {
            // Passes a null argument, which clears Argument to null, and asks for views above the
            // target to be disposed.
            NavigateTo(view, null, true);
        }

        public static void NavigateTo(string view, object argument)
        {
            NavigateTo(view, argument, true);
        }

        public static void NavigateTo(string view, object argument, bool disposeViewsAboveTarget)
        {
            if (instance == null)
                throw new InvalidOperationException();

            // Stored before forwarding so it is already set when the workflow shows the target.
            // Back navigation leaves it unchanged.
            ApplicationController.Argument = argument;
            instance.NavigateTo(view, argument, disposeViewsAboveTarget);
        }
        #endregion
    }
}
