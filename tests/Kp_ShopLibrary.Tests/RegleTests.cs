/*
 * Checks the rules behind account numbering, the group balance list, and the date bounds used by
 * statements, group balances, operation lists and stock cards. The date tests use Dater to move a
 * purchase back to hier, so that one operation falls on each day. Amounts follow the purchase
 * price of 2, which makes each total easy to trace.
 */
using Kp_ShopLibrary.Balance;
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tMvtStocks;
using Kp_ShopLibrary.tOperations;
using Kp_ShopLibrary.tStocks;
using System.Collections.Generic;
using Xunit;

namespace Kp_ShopLibrary.Tests
{
    public class RegleTests : BaseDeTest
    {
        CompteDataAccess dataCompte = new CompteDataAccess();

        [Fact]
        public void DernierCompteCommenceAGroupeFois1000Plus1PuisSuitLePlusHaut()
        {
            // Worked numbers: an empty group 451 gives 451 × 1000 + 1 = 451001, and after one
            // account it gives 451002. Group 571 already holds 571001, so it gives 571002.
            Assert.Equal(451001, dataCompte.DernierCompte(451));
            NouveauCompte(451, "Grossiste");
            Assert.Equal(451002, dataCompte.DernierCompte(451));
            Assert.Equal(571002, dataCompte.DernierCompte(571));
            Assert.Equal(411001, dataCompte.DernierCompte(411));
        }

        [Fact]
        public void BalanceListeLesGroupesQuiOntUnCompte()
        {
            BalanceDataAccesLayer balance = new BalanceDataAccesLayer();
            // Groups come back in ascending order and once each, so two accounts in group 451 add
            // only a single 451 entry.
            Assert.Equal(new[] { 521, 571, 621 }, balance.ListeBalanceDeGroupeDeCompte().ConvertAll(b => b.GroupeCompte));
            NouveauCompte(451, "Grossiste");
            NouveauCompte(451, "Importateur");
            Assert.Equal(new[] { 451, 521, 571, 621 }, balance.ListeBalanceDeGroupeDeCompte().ConvertAll(b => b.GroupeCompte));
        }

        [Fact]
        public void RelevePartDuSoldeAvantDate1EtLesBornesSontIncluses()
        {
            StockModel riz = NouvelArticle("Riz", 2, 5, "111");
            int fournisseur = NouveauCompte(451, "Grossiste");
            string ancien = Achat(riz, 10, fournisseur, "Grossiste");
            // Two purchases now exist: 10 units at 2 dated hier (worth 20), and 1 unit at 2 dated
            // today (worth 2).
            Dater(ancien, hier);
            string recent = Achat(riz, 1, fournisseur, "Grossiste");

            CompteModel ligne = Assert.Single(dataCompte.ReleverDeCompte(fournisseur, aujourdhui, aujourdhui));
            Assert.Equal(recent, ligne.reference);
            // A statement's Solde is the balance before date1. A today-only statement opens at
            // yesterday's 20, while a two-day statement opens at 0. Both bounds are inclusive, and
            // a range with no movements returns no rows.
            Assert.Equal(20, ligne.Solde);
            List<CompteModel> deuxJours = dataCompte.ReleverDeCompte(fournisseur, hier, aujourdhui);
            Assert.Equal(new[] { ancien, recent }, deuxJours.ConvertAll(l => l.reference));
            Assert.All(deuxJours, l => Assert.Equal(0, l.Solde));
            Assert.Empty(dataCompte.ReleverDeCompte(fournisseur, demain, demain));

            // ListeSoldeSelonGroupeCompte sums only the movements inside the range: 20 for hier, 2
            // for today and 0 for demain.
            Assert.Equal(20, dataCompte.ListeSoldeSelonGroupeCompte(451, hier, hier)[0].Solde);
            Assert.Equal(2, dataCompte.ListeSoldeSelonGroupeCompte(451, aujourdhui, aujourdhui)[0].Solde);
            Assert.Equal(0, dataCompte.ListeSoldeSelonGroupeCompte(451, demain, demain)[0].Solde);

            OperationDataAccessLayer operation = new OperationDataAccessLayer();
            Assert.Equal(ancien, Assert.Single(operation.listOperations(hier, hier)).NumOperation);
            Assert.Equal(recent, Assert.Single(operation.listOperationsTotal(aujourdhui, aujourdhui)).NumOperation);
        }

        [Fact]
        public void FicheDeStockCompteToutJusquaDate2()
        {
            StockModel riz = NouvelArticle("Riz", 2, 5, "111");
            int fournisseur = NouveauCompte(451, "Grossiste");
            Dater(Achat(riz, 10, fournisseur, "Grossiste"), hier);
            VenteCash(riz, 4);

            OperationStockDataAceesLayer fiche = new OperationStockDataAceesLayer();
            // The stock card's Enstock and Solde are running totals up to each line. After the
            // dated purchase they are 10 and 20; after today's sale they are 10 − 4 = 6 and 6 × 2
            // = 12. Asking for another depot returns no lines.
            MvtStockModel veille = Assert.Single(fiche.lilsteFicheDeStovk(riz.CodeArticle, "DP1", hier, hier));
            Assert.Equal(10, veille.Enstock);
            Assert.Equal(20, veille.Solde);
            MvtStockModel jour = Assert.Single(fiche.lilsteFicheDeStovk(riz.CodeArticle, "DP1", aujourdhui, aujourdhui));
            Assert.Equal(4, jour.QteSortie);
            Assert.Equal(6, jour.Enstock);
            Assert.Equal(12, jour.Solde);
            Assert.Empty(fiche.lilsteFicheDeStovk(riz.CodeArticle, "DP2", hier, aujourdhui));
        }
    }
}
