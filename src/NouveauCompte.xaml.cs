/*
 * Dialog that creates an account in a given group, numbered by DernierCompte for that group, and
 * saves it through CompteDataAccess. It then rebinds the caller's combo boxes to the group's
 * refreshed account list. One constructor serves a pair of combos that share one list. The other
 * serves a single combo plus the caller's list, which is refilled in place and handed back by
 * listBack.
 */
using Kp_ShopLibrary.tComptes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop
{
    /// <summary>
    /// Interaction logic for NouveauCompte.xaml
    /// </summary>
    public partial class NouveauCompte : Window
    {
        CompteDataAccess dataCompte = new CompteDataAccess();
       
        int nouveauNumeroCompte;
        int GroupeCompte;
        string nomUt = "-";

        ComboBox cmbCompte;
        ComboBox cmbFounisseur;
        List<CompteModel> _list = new List<CompteModel>();
        public NouveauCompte(int Groupe, string nomUt, ComboBox comboCompte, ComboBox comboFournisseur)
        {
            InitializeComponent();

            cmbCompte = comboCompte;
            cmbFounisseur = comboFournisseur;
            GroupeCompte = Groupe;
            this.nomUt = nomUt;

            // The number is fetched when the dialog opens and is saved unchanged.
            nouveauNumeroCompte = dataCompte.DernierCompte(Groupe);

            txtNumeroCompte.Text = Convert.ToString(nouveauNumeroCompte);

        }
        public NouveauCompte(int Groupe, string nomUt, ComboBox comboCompteClient, List<CompteModel> list)
        {
            InitializeComponent();

            cmbCompte = comboCompteClient;
            _list = list;
            // A null supplier combo selects the single-combo refresh path on save.
            cmbFounisseur = null;
            GroupeCompte = Groupe;
            this.nomUt = nomUt;

            nouveauNumeroCompte = dataCompte.DernierCompte(Groupe);

            txtNumeroCompte.Text = Convert.ToString(nouveauNumeroCompte);

        }

        private void btnEnregistrerCompte(object sender, RoutedEventArgs e)
        {
            Close();
            CompteModel model = new CompteModel();
            model.NumCompte = nouveauNumeroCompte;
            model.GroupeCompte = GroupeCompte;
            model.DesignationCompte = txtDesignationCompte.Text;
            model.CreerPar = nomUt;
            model.Activer = 1;

            dataCompte.AjouterCompte(model);


            if (cmbFounisseur == null)
            {
                // ItemsSource is cleared before Items.Clear, because WPF throws when Items is
                // changed while ItemsSource is set. Items must also be empty before a new
                // ItemsSource is assigned.
                cmbCompte.ItemsSource = null;
                cmbCompte.Items.Clear();
                _list.Clear();
                List<CompteModel> list = dataCompte.listCompte(GroupeCompte);
                _list.AddRange(list);
                cmbCompte.ItemsSource = list;
                // This selects the last entry of the refreshed list, or -1 (no selection) if the
                // list is empty. In ClienCredit it fires the selection handler, which reads _list
                // after it has already been refilled.
                cmbCompte.SelectedIndex = list.Count - 1;
            }
            else
            {
                cmbCompte.ItemsSource = null;
                cmbFounisseur.ItemsSource = null;
                cmbCompte.Items.Clear();
                cmbFounisseur.Items.Clear();
                List<CompteModel> list = dataCompte.listCompte(GroupeCompte);
                cmbCompte.ItemsSource = list;
                cmbFounisseur.ItemsSource = list;
                cmbCompte.SelectedIndex = list.Count - 1;
                cmbFounisseur.SelectedIndex = list.Count - 1;
            }



        }

        public List<CompteModel> listBack()
        {
            // This list stays empty when the two-combo constructor was used.
            return _list;
        }
    }
}
