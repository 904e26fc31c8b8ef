-- Base de travail FICHSUP (SQLite), construite par la compilation :
--   sqlite3 <sortie>/Travail/FICHSUP.db < Base/FICHSUP.sql
-- Quelques lignes par table, lues au démarrage, par l'écran Paramètres FINESS et par l'écran d'export.
-- Les tables de référence (REF_*, T2A_BM) sont importées au démarrage depuis Travail/Reference.

-- Paramètres de l'application (DatabaseProcessor.RechBDDParamByNom / CopieDataToBDD) :
-- une seule ligne par CODVAR.
CREATE TABLE VARSTRUCT (
    CODVAR VARCHAR(50) NOT NULL PRIMARY KEY,
    VALEUR VARCHAR(255)
);
-- Démarrage (MenuPrincipal.GererMenus / GererMenusSTC)
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('TYPE_FICHIER', 'STC');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('MENUS_STC', 'LAC;T2A_BPHN;BPHN_PROD;BPHN_CONSO;CONS_EXT;PPCO;SMUR;T2A_RefBase');
-- Paramètres FINESS (FrmNFiness) : Version = année (liste Config/ListeVersions.xml),
-- VersionSyntaxe = format (liste Config/ListeFormats.xml)
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('NumFiness', '750000001');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('VersionSyntaxe', 'V01');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('Version', '2024');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('ChkOPError', '1');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('ChkOPErrorC', '0');
-- Export (FrmListExportFichier) : matricule = NumFiness ci-dessus (PMSI_MODE_EXPORT : rien ne le lit),
-- période et année proposées, mode d'export (1 = liste BHN, sinon liste STC), fichiers STC cochés
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('PMSI_MODE_EXPORT', '750000001');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('CTBNMPERIODESELECT', '01');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('CTBNMANNEESELECT', '2024');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('CTNMMODEEXPORTPMSI', '0');
INSERT INTO VARSTRUCT (CODVAR, VALEUR) VALUES ('TAG_STC', 'MCOA;MCOB');

-- En-têtes de RUM : structure recopiée (sans lignes) dans la table nommée par BasePmsiFiness
CREATE TABLE ENTETE_RUM (
    finess     VARCHAR(9),
    annee      CHAR(4),
    anonyme    VARCHAR(35),
    sequence   VARCHAR(4),
    UM         CHAR(6),
    date_entree CHAR(8),
    date_sortie CHAR(8)
);
INSERT INTO ENTETE_RUM VALUES ('750000001', '2024', 'ANO0000000000000001', '0001', '1001', '02012024', '05012024');
INSERT INTO ENTETE_RUM VALUES ('750000001', '2024', 'ANO0000000000000002', '0001', '1002', '10012024', '12012024');

-- Lignes de BPHN transférées dans T2A_BPHN au premier démarrage
CREATE TABLE Transfert5Alpha (
    fa      VARCHAR(12),
    P       VARCHAR(9),
    c       CHAR(1),
    ea      CHAR(4),
    aaaa    VARCHAR(2),
    bb      VARCHAR(2),
    Hphn    VARCHAR(9),
    Mphn    VARCHAR(10),
    Nbact   VARCHAR(11),
    M1      VARCHAR(3),
    M2      VARCHAR(3),
    asmr    VARCHAR(4),
    line    INTEGER,
    quelmot VARCHAR(10),
    typemot VARCHAR(4)
);
INSERT INTO Transfert5Alpha VALUES ('ETAB01', '750000001', '1', '2024', '01', '01', 'HN0001', '12.50', '3', 'M00', '', '7682', 1, '1', '1');
INSERT INTO Transfert5Alpha VALUES ('ETAB01', '750000001', '1', '2024', '01', '01', '200001', '0.92', '2', 'M00', '', '7682', 2, '2', '1');
INSERT INTO Transfert5Alpha VALUES ('ETAB01', '750000001', '1', '2024', '01', '02', NULL, NULL, NULL, 'M01', '', '0000', 3, '3', '2');

-- Séjours par unité médicale transférés dans T2A_UF au premier démarrage
CREATE TABLE Transfert4Alpha (
    fa     VARCHAR(12),
    P      VARCHAR(9),
    c      CHAR(1),
    ea     CHAR(4),
    aaaa   VARCHAR(35),
    bb     VARCHAR(4),
    UM     CHAR(6),
    DDSU   CHAR(8),
    US     CHAR(2),
    Entree CHAR(1)
);
INSERT INTO Transfert4Alpha VALUES ('ETAB01', '750000001', '1', '2024', 'ANO0000000000000001', '0001', '1001', '02012024', '3', '1');
INSERT INTO Transfert4Alpha VALUES ('ETAB01', '750000001', '1', '2024', 'ANO0000000000000002', '0001', '9999', '10012024', '2', '1');

-- Unités médicales retenues pour T2A_UF (annee comparée au nombre 2012)
CREATE TABLE T2A_activitescodables (
    t2a   CHAR(6),
    annee INTEGER
);
INSERT INTO T2A_activitescodables VALUES ('1001', 2012);
INSERT INTO T2A_activitescodables VALUES ('1002', 2012);

-- Périodes de l'écran d'export : STR_SIGLE_PERIODE commence par LSTPERIODE ;
-- LIB_PERIODE est la valeur retenue (numéro de période, numérique)
CREATE TABLE REL_PERIODE (
    LIB_PERIODE       VARCHAR(20),
    STR_SIGLE_PERIODE VARCHAR(20)
);
INSERT INTO REL_PERIODE VALUES ('01', 'LSTPERIODE01');
INSERT INTO REL_PERIODE VALUES ('02', 'LSTPERIODE02');
INSERT INTO REL_PERIODE VALUES ('03', 'LSTPERIODE03');
INSERT INTO REL_PERIODE VALUES ('12', 'LSTPERIODE12');

-- Années de l'écran d'export (FILE_NAME commençant par FICHSUP_ANNEE)
CREATE TABLE SOLID_CONF (
    FILE_NAME   VARCHAR(50),
    PARAM_VALUE VARCHAR(50)
);
INSERT INTO SOLID_CONF VALUES ('FICHSUP_ANNEE_2023', '2023');
INSERT INTO SOLID_CONF VALUES ('FICHSUP_ANNEE_2024', '2024');
