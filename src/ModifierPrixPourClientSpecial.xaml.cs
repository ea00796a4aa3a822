/*
 * Dialog for changing the sale price and quantity of one sale line. It holds references to the
 * caller's list, data grid and total text boxes. On validation it writes the edited line back into
 * the list, rebuilds the grid from the list and recomputes both totals on the caller's controls.
 */
using Kp_Shop.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Kp_Shop
{
    /// <summary>
    /// Interaction logic for ModifierPrixPourClientSpecial.xaml
    /// </summary>
    public partial class ModifierPrixPourClientSpecial : Window
    {
        PayModel model = new PayModel();
        DataGrid datagrid = new DataGrid();
        List<PayModel> _list = new List<PayModel>();

        int indexValue;
        TextBox txtTotalDollar;
        TextBox txtTotalFranc;
        /// <summary>
        /// index is the position of modelpay in list, and validation overwrites that slot.
        /// </summary>
        public ModifierPrixPourClientSpecial(PayModel modelpay, DataGrid data, List<PayModel> list, int index, TextBox txtTotalDollars, TextBox txtTotalFrancs)
        {
            InitializeComponent();
            model = modelpay;
            datagrid = data;
            _list = list;
            indexValue = index;
            txtTotalDollar = txtTotalDollars;
            txtTotalFranc = txtTotalFrancs;
            setValues();

        }

        private void setValues()
        {
            txtDesignation.Text = model.designation;
            txtPrixAchat.Text = "$ " + model.PrixAchat;
            txtPrixVente.Text = "$ " + model.PrixVente;
            txtQte.Text = model.Qte.ToString() == null ? "" : model.Qte.ToString();
        }

        public PayModel modelPay()
        {
            return model;
        }

        private void btnValiderModificationPrixClientSpecial(object sender, RoutedEventArgs e)
        {
            double prixVente;
            int qte;
            // A price or quantity that does not parse is refused before the window closes, so the
            // edit can be corrected.
            if (!double.TryParse(txtPrixVente.Text.ToString().StartsWith("$") == true ? txtPrixVente.Text.ToString().Substring(1, txtPrixVente.Text.ToString().Length - 1) : txtPrixVente.Text.ToString(), out prixVente)
                || !int.TryParse(txtQte.Text.ToString(), out qte))
            {
                MessageBox.Show("Prix ou quantité invalide");
                return;
            }
            Close();
            model.PrixVente = prixVente;
            model.Qte = qte;

            // Example: a price of "$ 12.5" loses its "$", and " 12.5" parses as 12.5 because
            // leading spaces are allowed, given '.' as the culture's decimal separator. With a
            // quantity of 3, sousTotal is 37.5 and sousTotalAchat is PrixAchat times 3.
            model.sousTotal = model.PrixVente * model.Qte;
            model.sousTotalAchat = model.PrixAchat * model.Qte;
            _list[indexValue] = model;
            // Rebuilding from the list keeps the grid rows in list order.
            datagrid.Items.Clear();
            foreach (PayModel item in _list)
            {
                datagrid.Items.Add(item);
            }

            TotalValue(_list);
        }

        private void TotalValue(List<PayModel> list)
        {
            double total = 0;

            // An empty grid shows zero totals. Otherwise each pass rewrites both boxes, so the
            // last pass leaves the full sum.
            if (datagrid.Items.Count == 0)
            {
                txtTotalDollar.Text = "$ " + Convert.ToString(total);
                txtTotalFranc.Text = Convert.ToString((total * 2000)) + " Fc";
            }
            foreach (PayModel item in list)
            {
                total += item.sousTotal;

                // Example: lines of 37.5 and 10 give "$ 47.5" and "95000 Fc", the franc figure
                // being the dollar total times 2000.
                txtTotalDollar.Text = "$ " + Convert.ToString(total);
                txtTotalFranc.Text = Convert.ToString((total * 2000)) + " Fc";
            }
        }

    }
}
