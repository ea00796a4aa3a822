CREATE TABLE IF NOT EXISTS tUtilisateurs (
    IdUtilisateur INTEGER PRIMARY KEY AUTOINCREMENT,
    NomUtilisateur TEXT,
    MotPasseUtilisateur TEXT,
    NiveauUtilisateur TEXT,
    ServiceAffe TEXT,
    Compte INTEGER,
    DesignationUt TEXT,
    FonctionUt TEXT
);

CREATE TABLE IF NOT EXISTS tComptes (
    NumCompte INTEGER PRIMARY KEY,
    GroupeCompte INTEGER,
    DesignationCompte TEXT,
    CreerPar TEXT,
    Activer INTEGER
);

CREATE TABLE IF NOT EXISTS tDepots (
    CodeDepot TEXT PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS tStocks (
    IdArticle INTEGER PRIMARY KEY AUTOINCREMENT,
    CodeArticle TEXT UNIQUE,
    DesegnationArticle TEXT,
    CategorieArticle INTEGER,
    PrixAchat REAL,
    PrixVente REAL,
    QteEnDet REAL,
    Compte INTEGER,
    Solde REAL,
    CodeDepartement TEXT,
    CreeerPar TEXT,
    UniteEngro TEXT,
    UiniteEnDetaille TEXT,
    Critique INTEGER,
    Enstock REAL,
    indicateur INTEGER,
    BarCode TEXT
);

CREATE TABLE IF NOT EXISTS tOperations (
    NumOperation INTEGER PRIMARY KEY AUTOINCREMENT,
    Libelle TEXT,
    NomUt TEXT,
    CodeEtatdeBesoin TEXT,
    DateOp TEXT
);

CREATE TABLE IF NOT EXISTS tMvtStocks (
    IdMvtStock INTEGER PRIMARY KEY AUTOINCREMENT,
    NumOperation INTEGER,
    CodeArticle TEXT,
    QteEntree REAL,
    QteSortie REAL,
    Entree REAL,
    Sortie REAL,
    QteEntreeAchat REAL,
    QteSortieVente REAL,
    SommeAchat REAL,
    SommeVente REAL,
    Achat REAL,
    Vente REAL,
    CodeDepot TEXT,
    PVentUN REAL,
    PR REAL,
    RefComptabilite TEXT,
    DateOp TEXT
);

CREATE TABLE IF NOT EXISTS tMvtComptes (
    IdMvtCompte INTEGER PRIMARY KEY AUTOINCREMENT,
    NumOperation INTEGER,
    NumCompte INTEGER,
    LibeleDeCompte TEXT,
    Details TEXT,
    Qte INTEGER,
    Entree REAL,
    Sortie REAL,
    CodeLibele TEXT,
    DateOp TEXT
);

INSERT OR IGNORE INTO tDepots (CodeDepot) VALUES ('DP1');

INSERT OR IGNORE INTO tComptes (NumCompte, GroupeCompte, DesignationCompte, CreerPar, Activer) VALUES
    (571001, 571, 'BUNIA PRINCIPALE', 'admin', 1),
    (621001, 621, 'BUNIA STOCK', 'admin', 1),
    (521001, 521, 'admin', 'admin', 1);

INSERT INTO tUtilisateurs (NomUtilisateur, MotPasseUtilisateur, NiveauUtilisateur, ServiceAffe, Compte, DesignationUt, FonctionUt)
    SELECT 'admin', 'admin', 'Admin', '', 521001, 'admin', ''
    WHERE NOT EXISTS (SELECT 1 FROM tUtilisateurs);
