/*
 * Lets the user pick a controller module and then one of its live categories, and stores that
 * choice in the module service. Each activation rebuilds the controller list from the Xvds client
 * and preselects the module of the category chosen earlier. A change of controller rebuilds the
 * category list. Picking a category only updates a private field until OK writes it to the
 * service, while Back discards it. Both buttons return through the application controller, and OK
 * is enabled only while both lists have a selection.
 */
using System;
using mco = Dorvodor.Prolink.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Dorvodor.Prolink.Infrastructure.Services;
using OpenNETCF.IoC;
using Dorvodor.Prolink.Main;
using Dorvodor.CE.Windows.Forms;
using Dorvodor.IQ.Xvds;
using Dorvodor.IQ.TouchControls;

namespace Dorvodor.Prolink.Shell.Views
{
    internal partial class SelectCategoryView : mco.ProlinkView
    {
        #region Constructor(s)

        public SelectCategoryView()
        {
            InitializeComponent();
            // Control texts are re-applied from the custom resources only when a non-default
            // culture is active.
            if (!Dorvodor.IQ.Common.CustomResourceManager.Instance.IsDefaultCulture)
            {
                Dorvodor.IQ.Common.CustomResourceManager.Instance.UpdateControls(this);
            }
        }

        #endregion

        #region Private Properties

        /// <summary>
        /// Both dependencies are filled by the OpenNETCF.IoC container through this attribute and
        /// are used without null checks.
        /// </summary>
        [ServiceDependency]
        private IModuleService ModuleService { get; set; }

        [ServiceDependency]
        private XvdsClient XvdsClient { get; set; }

        #endregion

        #region Private Fields

        private Module selectedModule;
        private Category selectedCategory;

        #endregion

        #region Public Method Overrides

        public override void OnActivated()
        {
            base.OnActivated();
            // The module to preselect comes from the category already stored in the service, or is
            // null if none is stored.
            selectedModule = ModuleService.SelectedDataCategory != null
                ? ModuleService.SelectedDataCategory.Module
                : null;

            mco.ProlinkListItem currentModuleSelectedItem = null;
            comboBoxControllers.BeginUpdate();
            // Items are cleared before the rebuild so repeated activations don't duplicate
            // entries.
            comboBoxControllers.Items.Clear();
            foreach (Module module in XvdsClient.Modules)
            {
                // Only modules flagged as needing GUI support are listed. Each is shown as name
                // and application name, with the module kept in Tag for the selection handler.
                if (module.NeedsGuiSupport)
                {
                    var item = new mco.ProlinkListItem(string.Format("{0} - {1}", module.Name, module.ApplicationName)) { Tag = module };
                        comboBoxControllers.Items.Add(item);
                    if (module == selectedModule)
                    {
                        currentModuleSelectedItem = item;
                    }
                }
            }

            // Null leaves the list unselected when no earlier module exists or it is no longer
            // listed.
            comboBoxControllers.SelectedItem = currentModuleSelectedItem;
            comboBoxControllers.EndUpdate();
            UpdateView();
        }

        #endregion

        #region Private Methods

        private void UpdateView()
        {
            buttonOk.Enabled = comboBoxControllers.SelectedItem != null && comboBoxCategories.SelectedItem != null;
        }

        #endregion
        #region Private Methods

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // Back drops only the pending choice, and the service's stored category stays as it
            // was.
            selectedCategory = null;
            ApplicationController.NavigateBack();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Only OK commits the pending category. UpdateView enables OK only while a category is
            // selected.
            ModuleService.SelectedDataCategory = selectedCategory;
            ApplicationController.NavigateBack();
        }

        private void comboBoxCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedCategory = comboBoxCategories.SelectedItem == null
                ? null
                : (Category)comboBoxCategories.SelectedItem.Tag;
            UpdateView();
        }

        private void comboBoxControllers_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Starts empty so that clearing the controller selection also empties the category
            // list and disables OK.
            IList<Category> categories = new List<Category>();
            if (comboBoxControllers.SelectedItem == null)
            {
                selectedModule = null;
            }
            else
            {
                selectedModule = (Module)comboBoxControllers.SelectedItem.Tag;
                // Only the module's live categories are offered.
                categories = selectedModule.GetCategories(CategoryType.Live, true);
            }

            mco.ProlinkListItem currentCategorySelectedItem = null;
            comboBoxCategories.BeginUpdate();
            comboBoxCategories.Items.Clear();
            foreach (Category moduleCategory in categories)
            {
                var item = new mco.ProlinkListItem(moduleCategory.Description) { Tag = moduleCategory };
		        comboBoxCategories.Items.Add(item);
                // The category already stored in the service is preselected, matched with ==.
                // Switching to a module whose list lacks it leaves no category selected.
                if (moduleCategory == ModuleService.SelectedDataCategory)
                {
                    currentCategorySelectedItem = item;
                }
            }

            comboBoxCategories.SelectedItem = currentCategorySelectedItem;
            comboBoxCategories.EndUpdate();
            UpdateView();
        }
        #endregion
    }
}
