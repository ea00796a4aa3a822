/*
 * Gives each test class instance its own temporary SQLite file by repointing the static
 * Connexion.ChaineDeConnexion in the constructor, and deletes that file in Dispose. Because that
 * string is static and shared, the assembly attribute turns off parallel test runs. The helpers
 * replay the calls a purchase or a cash sale makes: create the operation, add its stock movement,
 * then write the two account movements under the returned operation number. Dater back-dates those
 * rows afterwards so that date-range reports can be tested.
 */
using Kp_ShopLibrary;
using Kp_ShopLibrary.Comptabilite;
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tOperations;
using Kp_ShopLibrary.tStocks;
using Microsoft.Data.Sqlite;
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kp_ShopLibrary.Tests
{
    /// <summary>
    /// Each test runs on a fresh database file of its own, and walks the library calls in the
    /// order the windows make them.
    /// </summary>
    public abstract class BaseDeTest : IDisposable
    {
        /// <summary>
        /// A fresh Guid per instance gives each test a file the schema has not run on yet, so
        /// Connexion.Ouvrir runs Schema.sql on its first connection.
        /// </summary>
        readonly string fichier = Path.Combine(Path.GetTempPath(), "kp_shop_" + Guid.NewGuid() + ".db");
        /// <summary>
        /// Same yyyy-MM-dd text that SQLite's date('now', 'localtime') writes, so the strings
        /// compare equal in BETWEEN ranges.
        /// </summary>
        protected readonly string aujourdhui = DateTime.Today.ToString("yyyy-MM-dd");
        protected readonly string hier = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        protected readonly string demain = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");

        protected BaseDeTest()
        {
            Connexion.ChaineDeConnexion = "Data Source=" + fichier;
        }

        public void Dispose()
        {
            // Pooled connections keep the file open; clearing the pools first lets File.Delete
            // remove it.
            SqliteConnection.ClearAllPools();
            File.Delete(fichier);
        }

        /// <summary>
        /// Dates an operation and its movements as if written on another day: the library dates
        /// every row today.
        /// </summary>
        protected void Dater(string numOperation, string date)
        {
            using (SqliteConnection connexion = Connexion.Ouvrir())
            {
                // All three tables carry their own DateOp, so each must be updated for reports
                // that filter on any of them to agree.
                foreach (string table in new[] { "tOperations", "tMvtStocks", "tMvtComptes" })
                {
                    SqliteCommand commande = connexion.CreateCommand();
                    commande.CommandText = "UPDATE " + table + " SET DateOp = $date WHERE NumOperation = $numOperation";
                    commande.Parameters.AddWithValue("$date", date);
                    commande.Parameters.AddWithValue("$numOperation", numOperation);
                    commande.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// stockView's Enregistrer, then the article as listeStock returns it.
        /// </summary>
        protected StockModel NouvelArticle(string designation, double prixAchat, double prixVente, string barCode)
        {
            StockDataAccess db = new StockDataAccess();
            StockModel stock = new StockModel();
            stock.CategorieArticle = 1;
            stock.DesegnationArticle = designation;
            stock.PrixAchat = prixAchat;
            stock.PrixVente = prixVente;
            stock.BarCode = barCode;
            db.AjouterArticle(stock);
            // Reading the article back is needed to get CodeArticle, which the database sets after
            // the insert; Find returns null if no article has that designation, and the first
            // match if several do.
            return db.listeStock().Find(a => a.DesegnationArticle == designation);
        }

        /// <summary>
        /// NouveauCompte's Enregistrer for a group, returning the new account's number.
        /// </summary>
        protected int NouveauCompte(int groupe, string designation)
        {
            CompteDataAccess dataCompte = new CompteDataAccess();
            CompteModel model = new CompteModel();
            // DernierCompte gives the group's highest number + 1, so two calls for an empty group
            // 411 give 411001 then 411002.
            model.NumCompte = dataCompte.DernierCompte(groupe);
            model.GroupeCompte = groupe;
            model.DesignationCompte = designation;
            model.CreerPar = "admin";
            model.Activer = 1;
            dataCompte.AjouterCompte(model);
            return model.NumCompte;
        }

        /// <summary>
        /// achatProdutcsView.EffectuerAchat for one line of qte units of the article.
        /// </summary>
        protected string Achat(StockModel article, int qte, int compteFournisseur, string designationFournisseur)
        {
            string numeroOp = new OperationDataAccessLayer().AjouterOperation(
                new OperationModel { Libelle = "Achat de 1Article(s)", NomUt = "admin", CodeEtatdeBesoin = "Eb" });
            // Cost of the line: 5 units at PrixAchat 2 give 10, which serves as the stock value
            // in, the purchase sums and the account amount.
            double sousTotalAchat = article.PrixAchat * qte;
            new MvtStockDataAccess().AjouterMvtStock(new MvtStockModel
            {
                CodeArticle = article.CodeArticle, NumOperation = numeroOp, QteEntree = qte, Entree = sousTotalAchat,
                QteEntreeAchat = qte, SommeAchat = sousTotalAchat, Achat = sousTotalAchat, CodeDepot = "DP1",
                PVentUN = article.PrixVente, RefComptabilite = "", PR = article.PrixAchat
            });
            new ComptabiliteDataAcceesModel().NouveauMvtCompte(new OperationComptableModel
            {
                Montant = sousTotalAchat, NumCompteDebitEntree = "621001", NumCompteCreditSortie = compteFournisseur.ToString(),
                DesignationCompteCreditSortie = designationFournisseur, DesignationCompteDebitEntree = "BUNIA STOCK",
                Qte = qte, Libelle = "Achat de " + article.DesegnationArticle, NumOperation = numeroOp
            });
            return numeroOp;
        }

        /// <summary>
        /// ventesProductsView.EffectuerVenter, in cash, for one line of qte units sold by admin.
        /// </summary>
        protected string VenteCash(StockModel article, int qte)
        {
            string noOperation = new OperationDataAccessLayer().AjouterOperation(
                new OperationModel { Libelle = "Vente en cash de 1 article(s)", NomUt = "admin", CodeEtatdeBesoin = "Eb" });
            // Stock value leaves at cost while the sales figures use PrixVente: 3 units bought at
            // 2 and sold at 5 give Sortie 6 and SommeVente 15.
            new MvtStockDataAccess().AjouterMvtStock(new MvtStockModel
            {
                CodeArticle = article.CodeArticle, NumOperation = noOperation, QteSortie = qte, Sortie = article.PrixAchat * qte,
                QteSortieVente = qte, SommeVente = article.PrixVente * qte, Vente = article.PrixVente * qte, CodeDepot = "DP1",
                PVentUN = article.PrixVente, RefComptabilite = "", PR = article.PrixAchat
            });
            // Montant is the selling total, debited to 571001 and credited to 521001; the same 3
            // units at 5 write Entree 15 and Sortie 15.
            new ComptabiliteDataAcceesModel().NouveauMvtCompte(new OperationComptableModel
            {
                Montant = article.PrixVente * qte, NumCompteDebitEntree = "571001", NumCompteCreditSortie = "521001",
                DesignationCompteCreditSortie = "admin", DesignationCompteDebitEntree = "BUNIA PRINCIPALE",
                Qte = qte, Libelle = "Vente en cash de " + article.DesegnationArticle, NumOperation = noOperation
            });
            return noOperation;
        }
    }
}
