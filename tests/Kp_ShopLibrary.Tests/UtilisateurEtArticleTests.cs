/*
 * Covers logging in, creating, editing and deleting a user together with its linked account, and
 * adding, finding by barcode, editing and deleting articles. The tests rely on a seeded admin user
 * tied to account 521001. Each user creation writes the account first, taking the next number from
 * DernierCompte, and then writes the user that references it. Edits go through the article code or
 * the user id, and deletions take a list of models.
 */
using Kp_ShopLibrary.tComptes;
using Kp_ShopLibrary.tStocks;
using Kp_ShopLibrary.tUtilisateurs;
using System.Collections.Generic;
using Xunit;

namespace Kp_ShopLibrary.Tests
{
    public class UtilisateurEtArticleTests : BaseDeTest
    {
        UtilisateurDataAccess db = new UtilisateurDataAccess();
        CompteDataAccess dataCompte = new CompteDataAccess();

        [Fact]
        public void ConnexionAdminSemeEtMotDePasseFaux()
        {
            // The seeded admin logs in with admin/admin, has level Admin and is tied to account
            // 521001.
            Utilisateur admin = db.Connect("admin", "admin");
            Assert.Equal("admin", admin.NomUtilisateur);
            Assert.Equal("Admin", admin.NiveauUtilisateur);
            Assert.Equal(521001, admin.Compte);

            // A wrong password still returns an object rather than null, with a null name and
            // account 0.
            Utilisateur inconnu = db.Connect("admin", "faux");
            Assert.Null(inconnu.NomUtilisateur);
            Assert.Equal(0, inconnu.Compte);
        }

        [Fact]
        public void EmployerAjouteModifieSupprime()
        {
            // employersView: a Client gets the next account of group 411, then the user.
            int numCompte = dataCompte.DernierCompte(411);
            // The account row is written before the user that points to it; 411001 is the first
            // number of the empty group 411.
            dataCompte.AjouterCompte(new CompteModel { NumCompte = numCompte, GroupeCompte = 411, DesignationCompte = "paul", CreerPar = "admin", Activer = 1 });
            db.AjouterUtilisateur(new Utilisateur { NomUtilisateur = "paul", MotPasseUtilisateur = "p1", NiveauUtilisateur = "Client", ServiceAffe = "caisse", Compte = numCompte, DesignationUt = "Paul", FonctionUt = "" });
            Utilisateur paul = db.listeUtilisateur().Find(u => u.NomUtilisateur == "paul");
            Assert.Equal(411001, paul.Compte);

            // ModifierUtilisateur, same level: the account is renamed, the user updated by id.
            CompteModel c = dataCompte.VerifierCompte(new CompteModel { NumCompte = paul.Compte });
            Assert.Equal("paul", c.DesignationCompte);
            dataCompte.ModifierCompte(new CompteModel { NumCompte = paul.Compte, DesignationCompte = "pierre" });
            Utilisateur modifie = new Utilisateur { IdUtilisateur = paul.IdUtilisateur, NomUtilisateur = "pierre", MotPasseUtilisateur = "p2", NiveauUtilisateur = "Client", ServiceAffe = "caisse", Compte = paul.Compte, DesignationUt = "Pierre", FonctionUt = "" };
            // ModifierUtililisateur returns 1 for the one updated user. Logging in with the new
            // name and password yields the same id, and the account keeps group 411 with only its
            // name changed.
            Assert.Equal(1, db.ModifierUtililisateur(modifie));
            Assert.Equal(paul.IdUtilisateur, db.Connect("pierre", "p2").IdUtilisateur);
            CompteModel renomme = dataCompte.listCompte(411)[0];
            Assert.Equal("pierre", renomme.DesignationCompte);
            Assert.Equal(411, renomme.GroupeCompte);
            // An unknown account number comes back as a model with NumCompte 0, not as null.
            Assert.Equal(0, dataCompte.VerifierCompte(new CompteModel { NumCompte = 999999 }).NumCompte);

            db.SupprimerUtilisateur(new List<Utilisateur> { paul });
            Assert.DoesNotContain(db.listeUtilisateur(), u => u.IdUtilisateur == paul.IdUtilisateur);
            // Once paul is removed, only the seeded admin remains.
            Assert.Single(db.listeUtilisateur());
        }

        [Fact]
        public void ArticleAjouteCodeBarreModifieSupprime()
        {
            StockDataAccess stock = new StockDataAccess();
            StockModel riz = NouvelArticle("Riz", 2, 3, "111");
            StockModel huile = NouvelArticle("Huile", 4, 5, "222");
            Assert.False(string.IsNullOrEmpty(riz.CodeArticle));
            Assert.NotEqual(riz.CodeArticle, huile.CodeArticle);
            // listStockVente is ordered by designation, so Huile comes before Riz even though Riz
            // was added first.
            Assert.Equal(new[] { "Huile", "Riz" }, stock.listStockVente().ConvertAll(a => a.DesegnationArticle));

            Assert.Equal(riz.CodeArticle, stock.SearChCodeBar("111").CodeArticle);
            // An unknown barcode returns a model whose BarCode is null.
            Assert.Null(stock.SearChCodeBar("999").BarCode);

            // ModifierArticle sends the code and the edited fields, not the barcode.
            StockModel modifie = new StockModel { CodeArticle = riz.CodeArticle, CategorieArticle = 2, DesegnationArticle = "Riz long", PrixAchat = 2.5, PrixVente = 3.5 };
            // ModifierArticle returns 1 when the code matches an article and 0 when none does, and
            // barcode 111 still finds the edited row.
            Assert.Equal(1, stock.ModifierArticle(modifie));
            StockModel relu = stock.SearChCodeBar("111");
            Assert.Equal("Riz long", relu.DesegnationArticle);
            Assert.Equal(3.5, relu.PrixVente);
            Assert.Equal(2, relu.CategorieArticle);
            Assert.Equal(0, stock.ModifierArticle(new StockModel { CodeArticle = "inconnu" }));

            stock.SupprimerArticle(new List<StockModel> { riz });
            // Deleting through the list removes Riz only, leaving Huile as the one article.
            Assert.Equal(new[] { huile.CodeArticle }, stock.listeStock().ConvertAll(a => a.CodeArticle));

            // A code is never given again, even after a deletion.
            Assert.NotEqual(riz.CodeArticle, NouvelArticle("Sel", 1, 2, "333").CodeArticle);
        }
    }
}
