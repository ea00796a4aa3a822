/*
 * Dialog that lets the user pick a customer account from group 671, or add one, and writes the
 * choice into the ManiereDePayerModel passed in. Loading fills the combo box and _list in the same
 * order, so a combo index picks the matching account. On OK the chosen debit account and label go
 * into the model, and the credit side comes from MainWindow's static user fields. The caller reads
 * the result through getSelectedModePayement.
 */
using Kp_Shop.Views;
using Kp_ShopLibrary.tComptes;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop
{
    /// <summary>
    /// Interaction logic for ClienCredit.xaml
    /// </summary>
    public partial class ClienCredit : Window, updateChecked
    {
        ManiereDePayerModel manierModel = new ManiereDePayerModel();
        /// <summary>
        /// These defaults, -1 and the sample name, stay in place when OK is pressed without a
        /// selection.
        /// </summary>
        int NumCompteCompteDebit = -1;
        string DesignationCompteDebitentre = "Client Exemple";
        CompteDataAccess dataCompte = new CompteDataAccess();
        List<CompteModel> _listCompte = new List<CompteModel>();
        public ClienCredit(ManiereDePayerModel model)
        {
            InitializeComponent();
            setCompteClientSpecial();
            manierModel = model;
            txtNumeroLibelle.Text = model.Libelle;
        }

        private void setCompteClientSpecial()
        {
            txtNumeroCompte.Clear();
            _listCompte.Clear();
            // Accounts go straight into Items rather than through ItemsSource, which is why
            // NouveauCompte clears Items before rebinding this combo.
            foreach(CompteModel item in dataCompte.listCompte(671))
            {
                _listCompte.Add(item);
                txtDesignationCompte.Items.Add(item);
            }
        }

        public ManiereDePayerModel getSelectedModePayement()
        {
            return manierModel;
        }

        public void update(CheckBox check)
        {
            
        }

        private void btnOkClientCredit(object sender, RoutedEventArgs e)
        {
            Close();
            manierModel.NumeroCompteDebit = NumCompteCompteDebit;
            manierModel.DesignationCompteDebitEntree = DesignationCompteDebitentre;
            manierModel.Libelle = txtNumeroLibelle.Text.ToString();

            manierModel.NumeroCompteCredit = MainWindow.CompteUtilisateur;
            manierModel.DesignationCompteCreditSortie = MainWindow.NomUtilisateur;
        }

        private void cmbChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = ((sender as ComboBox).SelectedIndex);

            // SelectedIndex is -1 when nothing is selected, and this range check skips that case.
            if (index < _listCompte.Count && index > -1)
            {
                txtNumeroCompte.Text = _listCompte[index].NumCompte.ToString();
                NumCompteCompteDebit = _listCompte[index].NumCompte;
                DesignationCompteDebitentre = _listCompte[index].DesignationCompte;
            }
        }

        public PayModel modelPay()
        {
            return null;
        }

        private void btnAjouterCompte(object sender, RoutedEventArgs e)
        {
            NouveauCompte nouveauCompte = new NouveauCompte(671, MainWindow.NomUtilisateur, txtDesignationCompte, _listCompte);
            nouveauCompte.ShowDialog();
            // NouveauCompte refills the passed list in place and returns the same instance, so
            // _list stays index-aligned with the rebound combo.
            _listCompte = nouveauCompte.listBack();
        }
    }
}
