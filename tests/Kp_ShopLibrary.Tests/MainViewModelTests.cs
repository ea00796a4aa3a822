/*
 * Checks MainViewModel's screen switching. It starts on venteProductsViewModel, and each known key
 * passed to UpdateViewCommand swaps SelectedViewModel to the matching type and raises
 * PropertyChanged once for it. An unknown key keeps the current screen and raises nothing.
 */
using Kp_Shop.ViewModels;
using System;
using System.Collections.Generic;
using Xunit;

namespace Kp_ShopLibrary.Tests
{
    public class MainViewModelTests
    {
        [Fact]
        public void LesBoutonsDuMenuChoisissentLEcran()
        {
            MainViewModel main = new MainViewModel();
            Assert.IsType<venteProductsViewModel>(main.SelectedViewModel);
            List<string> changes = new List<string>();
            main.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            Dictionary<string, Type> ecrans = new Dictionary<string, Type>
            {
                { "Achat", typeof(achatProductsViewModel) },
                { "Stock", typeof(stockViewModel) },
                { "Employers", typeof(employersViewModel) },
                { "Rapport", typeof(rapportViewModel) },
                { "Vente", typeof(venteProductsViewModel) },
            };
            foreach (KeyValuePair<string, Type> ecran in ecrans)
            {
                changes.Clear();
                main.UpdateViewCommand.Execute(ecran.Key);
                Assert.IsType(ecran.Value, main.SelectedViewModel);
                // Comparing the whole list checks the property name and that it is raised once and
                // alone.
                Assert.Equal(new[] { "SelectedViewModel" }, changes);
            }

            principalViewModel avant = main.SelectedViewModel;
            changes.Clear();
            // Employer is one letter short of Employers, and the test expects it to match no
            // screen; Assert.Same shows the same instance is kept.
            main.UpdateViewCommand.Execute("Employer");
            Assert.Same(avant, main.SelectedViewModel);
            Assert.Empty(changes);
        }
    }
}
