/*
 * Runs an article through a purchase, a cash sale, a supplier payment and a deletion, and checks
 * how the stock, depot, stock card, account and till views each reflect them. Each test starts
 * from the BaseDeTest helpers: NouvelArticle creates an article, NouveauCompte creates an account,
 * and Achat and VenteCash post operations dated aujourdhui. The checks then read the results back
 * through the data-access classes. Riz is created with a purchase price of 2 and a sale price of
 * 5, so every amount below is a quantity times one of those two prices.
 */
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tDepots;
using Kp_ShopLibrary.tMvtComptes;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tOperations;
using Kp_ShopLibrary.tStocks;
using Xunit;

namespace Kp_ShopLibrary.Tests
{
    public class OperationTests : BaseDeTest
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each [Fact], so these data-access objects
        /// are recreated for every test rather than shared between tests.
        /// </summary>
        CompteDataAccess dataCompte = new CompteDataAccess();
        StockDataAccess stock = new StockDataAccess();
        MvtStockDataAccess mvt = new MvtStockDataAccess();
        OperationDataAccessLayer operation = new OperationDataAccessLayer();

        [Fact]
        public void AchatDonneStockFicheEtDetteFournisseur()
        {
            StockModel riz = NouvelArticle("Riz", 2, 5, "111");
            int fournisseur = NouveauCompte(451, "Grossiste");
            // getNouveauMvtStock returns the next movement number: 1 before anything is posted,
            // then 2 once the purchase has written its single movement.
            Assert.Equal(1, mvt.getNouveauMvtStock());

            string numeroOp = Achat(riz, 10, fournisseur, "Grossiste");
            Assert.Equal(2, mvt.getNouveauMvtStock());

            // DepotView opens on the first depot, then its stock.
            Assert.Equal("DP1", Assert.Single(new DepotDataAccess().listDepot()).CodeDepot);
            StockModel enDepot = Assert.Single(stock.mvtStockParDepot("DP1"));
            Assert.Equal(riz.CodeArticle, enDepot.CodeArticle);
            Assert.Equal(10, enDepot.Enstock);
            // Solde 20 is the stock value: 10 units times the purchase price of 2.
            Assert.Equal(20, enDepot.Solde);

            MvtStockModel fiche = Assert.Single(new OperationStockDataAceesLayer().lilsteFicheDeStovk(riz.CodeArticle, "DP1", aujourdhui, aujourdhui));
            Assert.Equal("Riz", fiche.DesignationArticle);
            Assert.Equal(10, fiche.Enstock);
            Assert.Equal(20, fiche.Solde);

            CompteModel solde = Assert.Single(dataCompte.ListeSoldeSelonGroupeCompte(451, aujourdhui, aujourdhui));
            Assert.Equal(20, solde.Solde);

            CompteModel ligne = Assert.Single(dataCompte.ReleverDeCompte(fournisseur, aujourdhui, aujourdhui));
            Assert.Equal(451, ligne.GroupeCompte);
            Assert.Equal("Grossiste", ligne.DesignationCompte);
            Assert.Equal(numeroOp, ligne.reference);
            Assert.Equal(aujourdhui, ligne.DateOp);
            Assert.Equal(10, ligne.Qte);
            // The statement records the purchase as a Credit of 20 with Debit 0, and Solde is the
            // balance before the period, which is 0 here because nothing was posted earlier.
            Assert.Equal(20, ligne.Credit);
            Assert.Equal(0, ligne.Debit);
            Assert.Equal(0, ligne.Solde);
        }

        [Fact]
        public void VenteCashDonneTotauxSoldeVendeurEtLivreDeCaisse()
        {
            StockModel riz = NouvelArticle("Riz", 2, 5, "111");
            Achat(riz, 10, NouveauCompte(451, "Grossiste"), "Grossiste");
            string noOperation = VenteCash(riz, 3);

            OperationModel total = operation.listOperationsTotal(aujourdhui, aujourdhui).Find(o => o.NumOperation == noOperation);
            // Worked numbers for 3 units sold: Sortie 6 = 3 × cost 2, and SommeVente 15 = 3 × sale
            // price 5; listOperations counts both the purchase and the sale.
            Assert.Equal(6, total.Sortie);
            Assert.Equal(15, total.SommeVente);
            Assert.Equal(2, operation.listOperations(aujourdhui, aujourdhui).Count);

            MvtStockModel ligne = Assert.Single(mvt.listMvtStock(noOperation));
            Assert.Equal("Riz", ligne.DesignationArticle);
            Assert.Equal(3, ligne.QteSortie);
            Assert.Equal(15, ligne.Vente);

            // Group 521 holds the sale's 15, and the depot stock falls from 10 to 7.
            Assert.Equal(15, Assert.Single(dataCompte.ListeSoldeSelonGroupeCompte(521, aujourdhui, aujourdhui)).Solde);
            Assert.Equal(7, stock.mvtStockParDepot("DP1")[0].Enstock);

            // The till's book shows whom the till dealt with: the seller, credited.
            CompteModel caisse = Assert.Single(dataCompte.LivreDeCaisse(571001, aujourdhui, aujourdhui));
            Assert.Equal(521001, caisse.NumCompte);
            Assert.Equal("admin", caisse.DesignationCompte);
            Assert.Equal(noOperation, caisse.reference);
            Assert.Equal(15, caisse.Credit);
        }

        [Fact]
        public void PaiementFournisseurRemetSonSoldeAZero()
        {
            StockModel riz = NouvelArticle("Riz", 2, 5, "111");
            int fournisseur = NouveauCompte(451, "Grossiste");
            Achat(riz, 10, fournisseur, "Grossiste");

            // ReleverView offers the row's Credit; PaiementFournisseur pays the amount typed.
            CompteModel ligne = dataCompte.ReleverDeCompte(fournisseur, aujourdhui, aujourdhui)[0];
            // Both amounts equal the Credit of 20, so the supplier movement gets Entree 20 and
            // Sortie 0, and the till account 571001 pays out Sortie 20.
            double montantPayer = ligne.Credit, montantTape = ligne.Credit;
            string numOperation = operation.AjouterOperation(new OperationModel { Libelle = "Paiement", NomUt = "admin", CodeEtatdeBesoin = "Eb" });
            MvtCompteDataAccessLayer mvtCompte = new MvtCompteDataAccessLayer();
            mvtCompte.AjouterMvtCompte(new MvtCompteModel { NumOperation = numOperation, Qte = ligne.Qte, Entree = montantPayer, Sortie = montantPayer - montantTape, LibeleDeCompte = "Grossiste", NumCompte = fournisseur, Details = "Paiement", CodeLibele = "ok" });
            mvtCompte.AjouterMvtCompte(new MvtCompteModel { NumOperation = numOperation, Qte = ligne.Qte, Entree = 0, Sortie = montantTape, LibeleDeCompte = "BUNIA PRINCIPALE", NumCompte = 571001, Details = "Paiement", CodeLibele = "ok" });

            // The Credit of 20 against the Entree of 20 brings group 451 to 0, and the statement
            // now shows two lines: the purchase and the payment.
            Assert.Equal(0, Assert.Single(dataCompte.ListeSoldeSelonGroupeCompte(451, aujourdhui, aujourdhui)).Solde);
            Assert.Equal(2, dataCompte.ReleverDeCompte(fournisseur, aujourdhui, aujourdhui).Count);
        }

        [Fact]
        public void SupprimerOperationEnleveSesMouvements()
        {
            StockModel riz = NouvelArticle("Riz", 2, 5, "111");
            string achat = Achat(riz, 10, NouveauCompte(451, "Grossiste"), "Grossiste");
            string vente = VenteCash(riz, 3);

            // Removing an operation takes three separate calls: one for the operation itself, one
            // for its stock movements and one for its account movements.
            operation.SupprimerOperation(vente);
            mvt.SupprimerMvtStockDeOperation(vente);
            new MvtCompteDataAccessLayer().SupprimerMvtCompteDeOparation(vente);

            // Afterwards only the purchase is left: stock is back to 10, group 521 is at 0, and
            // the till book for 571001 is empty.
            Assert.Equal(achat, Assert.Single(operation.listOperations(aujourdhui, aujourdhui)).NumOperation);
            Assert.Empty(mvt.listMvtStock(vente));
            Assert.Single(mvt.listMvtStock(achat));
            Assert.Equal(10, stock.mvtStockParDepot("DP1")[0].Enstock);
            Assert.Equal(0, dataCompte.ListeSoldeSelonGroupeCompte(521, aujourdhui, aujourdhui)[0].Solde);
            Assert.Empty(dataCompte.LivreDeCaisse(571001, aujourdhui, aujourdhui));
        }
    }
}
