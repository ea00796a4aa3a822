/*
 * Switches the page shown by the main view model. The command's parameter is turned into text and
 * compared against five fixed names. On a match, a new page view model is assigned to
 * SelectedViewModel.
 */
using Kp_Shop.ViewModels;
using System;
using System.Windows.Input;

namespace Kp_Shop.Commands

{
    public class UpdateViewCommand : ICommand
    {
        private MainViewModel viewModel;

        public UpdateViewCommand(MainViewModel viewModel)
        {
            this.viewModel = viewModel;
        }
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object? parameter)
        {
            return true;
        }

        public void Execute(object? parameter)
        {
            // Each match builds a fresh instance, so nothing from an earlier visit to the same
            // page is kept. A text that matches none of the five names leaves the current page
            // shown.
            if(parameter.ToString()=="Vente")
            {
                viewModel.SelectedViewModel = new venteProductsViewModel();
            }
            else if (parameter.ToString() == "Achat")
            {
                viewModel.SelectedViewModel = new achatProductsViewModel();
            }
            else if (parameter.ToString() == "Employers")
            {
                viewModel.SelectedViewModel = new employersViewModel();
            }
            else if (parameter.ToString() == "Stock")
            {
                viewModel.SelectedViewModel = new stockViewModel();
            }
            else if (parameter.ToString() == "Rapport")
            {
                viewModel.SelectedViewModel = new rapportViewModel();
            }
        }
    }
}
