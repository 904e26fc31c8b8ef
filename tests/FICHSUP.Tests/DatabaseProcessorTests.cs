/*
 * Checks DatabaseProcessor, CFonctions and CMetier on a throwaway SQLite base built by
 * BaseDeTest.Creer. The tests cover storing and reading a named parameter in VARSTRUCT, the
 * previous-quarter carry-over of AjoutTrimPrec1, the SQL built by ReqRegrpt and ReqCopieNouvEnr,
 * and the grouped import of CMetier.GroupTable. Calls that open message boxes run inside
 * BaseDeTest.Repondre, which answers each box with a fixed DialogResult and returns the box texts.
 * A test can therefore both steer the branch taken and check what the user was told. Results are
 * read back with BaseDeTest.Scalaire, a single-value query on the same base.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FICHSUP.BDD;
using FICHSUP.metier;
using QUATEVIA.API.PP.UTILS.BD;
using Xunit;

namespace FICHSUP.Tests
{
    public class DatabaseProcessorTests
    {
        [Fact]
        public void CopieDataToBDD_PuisRechBDDParamByNom_RendLaValeur()
        {
            // The NumFiness row exists beforehand with an empty value, so the read must return the
            // new value and not the old one.
            BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT); INSERT INTO VARSTRUCT VALUES ('NumFiness', '');");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            // The value contains an apostrophe, which must come back intact through the SQL built
            // for the write.
            oTrtBD.CopieDataToBDD("NumFiness", "l'hôpital 750000019");

            Assert.Equal("l'hôpital 750000019", oTrtBD.RechBDDParamByNom("NumFiness"));
        }

        [Fact]
        public void RechBDDParamByNom_VariableAbsente_Exception()
        {
            BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            // VARSTRUCT is empty, so the lookup must throw, and its message must name the missing
            // variable.
            Exception ex = Assert.Throws<Exception>(() => oTrtBD.RechBDDParamByNom("TYPE_FICHIER"));
            Assert.Contains("TYPE_FICHIER", ex.Message);
        }

        [Fact]
        public void CalculTrimPrec_Trimestre4A_RendLe3ADeLAnneePrecedente()
        {
            // The previous quarter of 4A in 2024 is expected as 3A-2023, with code and year joined
            // by a hyphen.
            Assert.Equal("3A-2023", new CFonctions().CalculTrimPrec("4A", "2024"));
        }

        // Import regroupé (CMetier.GroupTable) dans FICSUP_RESRSA : clés NUMFIC (lim-1) et NUMCLE
        // (lim = 4), T1 tient les lignes regroupées de la FICHSUP, la destination une ligne de C1
        private const string BaseImport =
            "CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);"
            + "INSERT INTO VARSTRUCT VALUES ('sFINESS', '750000001'), ('sPeriod', '03'), ('sAnnee', '2024');"
            + "CREATE TABLE SRC (MLHONO INTEGER, MLHONOA6 INTEGER, sFINESS TEXT, NUMFIC TEXT, NUMCLE TEXT);"
            + "INSERT INTO SRC VALUES (10, 2, '750000001', 'F1', 'C2');"
            + "CREATE TABLE T1 (sFINESS TEXT, sPeriod TEXT, sAnnee TEXT, NUMFIC TEXT, NUMCLE TEXT, FLAGANO TEXT);"
            + "INSERT INTO T1 VALUES ('750000001', '03', '2024', 'F1', 'C2', '0');"
            + "CREATE TABLE T2 (CLE1 TEXT, CLE2 TEXT);"
            + "CREATE TABLE FICSUP_RESRSA (sFINESS TEXT, sPeriod TEXT, sAnnee TEXT, NUMFIC TEXT, NUMCLE TEXT, MLHONO INTEGER, MLHONOA6 INTEGER, FLAGANO TEXT);"
            + "INSERT INTO FICSUP_RESRSA VALUES ('750000001', '03', '2024', 'F1', 'C1', 5, 1, '0'), ('750000001', '02', '2024', 'F1', 'C1', 5, 1, '0');";

        /// <summary>
        /// Writes a reference XML listing the five SRC columns, each of size 9, under CHAMP
        /// elements; GroupTable receives its path along with the element name CHAMP.
        /// </summary>
        private static string FichierReference(string sRep)
        {
            string sRef = Path.Combine(sRep, "Reference", "regroupement.xml");
            File.WriteAllText(sRef, "<REF>" + string.Concat(new[] { "MLHONO", "MLHONOA6", "sFINESS", "NUMFIC", "NUMCLE" }
                .Select(s => "<CHAMP><NOM>" + s + "</NOM><TAILLE>9</TAILLE></CHAMP>")) + "</REF>");
            return sRef;
        }

        [Fact]
        public void GroupTable_ImportHorsConcatEtAppend_SupprimeLaPeriodeAvantCopie()
        {
            string sRep = BaseDeTest.Creer(BaseImport);
            CMetier oMetier = new CMetier(new AccesBD());

            // The trailing arguments give the FINESS, period and year of the import and the mode
            // Remplacement; afterwards no period 03 row remains, while the period 02 row is
            // untouched.
            BaseDeTest.Repondre(DialogResult.OK, () => oMetier.GroupTable(sRep, "SRC", "FICSUP_RESRSA", "CHAMP", FichierReference(sRep), Path.Combine(sRep, "Temp", "import.log"), 0, 1, 0, 4,
                "750000001", "03", "2024", "Remplacement", "sMois"));

            Assert.Equal(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM FICSUP_RESRSA WHERE sPeriod = '03'"));
            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM FICSUP_RESRSA WHERE sPeriod = '02'"));
        }

        [Fact]
        public void GroupTable_Interactif_CleAbsenteDeLaDestination_SansQuestion()
        {
            string sRep = BaseDeTest.Creer(BaseImport);
            CMetier oMetier = new CMetier(new AccesBD());

            // Without those trailing arguments the run asks the user; T1 holds key C2 while the
            // destination only has C1, so a single box reports 0 values already present.
            List<string> lMessages = BaseDeTest.Repondre(DialogResult.Cancel, () => oMetier.GroupTable(sRep, "SRC", "FICSUP_RESRSA", "CHAMP", FichierReference(sRep), Path.Combine(sRep, "Temp", "import.log"), 0, 1, 0, 4));

            Assert.StartsWith("0 valeurs déjà présentes en base", Assert.Single(lMessages));
        }

        [Fact]
        public void GroupTable_Interactif_CleDejaPresente_NonGardeLaCleDansT2()
        {
            // Setting NUMCLE to C1 in T1 makes the key match destination rows, so a second box
            // reports one value already present.
            string sRep = BaseDeTest.Creer(BaseImport + "UPDATE T1 SET NUMCLE = 'C1';");
            CMetier oMetier = new CMetier(new AccesBD());

            // Answering No to each box must leave the matching key C1 in T2.
            List<string> lMessages = BaseDeTest.Repondre(DialogResult.No, () => oMetier.GroupTable(sRep, "SRC", "FICSUP_RESRSA", "CHAMP", FichierReference(sRep), Path.Combine(sRep, "Temp", "import.log"), 0, 1, 0, 4));

            Assert.Equal(2, lMessages.Count);
            Assert.StartsWith("1 valeurs déjà présentes en base. Ecrasement : Insert", lMessages[1]);
            Assert.Equal("C1", BaseDeTest.Scalaire("SELECT CLE1 FROM T2"));
        }

        /// <summary>
        /// ACTIVITE holds one quarter-2 row, code A, for FG 750000019 and FI 750000001; TMP1 has
        /// the same columns.
        /// </summary>
        private const string TableTrimestre = "CREATE TABLE ACTIVITE (FG TEXT, FI TEXT, MOIS TEXT, AN TEXT, TRIM TEXT, CODE TEXT);"
            + " CREATE TABLE TMP1 (FG TEXT, FI TEXT, MOIS TEXT, AN TEXT, TRIM TEXT, CODE TEXT);"
            // trimestre précédent (2) de 2024 : MOIS/AN '01012024'/'29022024' ; trimestre 3 : '01012024'/'31032024'
            + " INSERT INTO ACTIVITE VALUES ('750000019', '750000001', '01012024', '29022024', '2', 'A');";

        [Fact]
        public void AjoutTrimPrec1_Non_ReporteAuTrimestreCourantSansDoublon()
        {
            BaseDeTest.Creer(TableTrimestre);
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            // Quarter 3 of 2024 is requested, and every box is answered No; the quarter-2 row must
            // stay and be copied exactly once into quarter 3, its AN becoming 31032024.
            BaseDeTest.Repondre(DialogResult.No, () => oTrtBD.AjoutTrimPrec1("", "ACTIVITE", new[] { "CODE" }, new string[0], "750000019", "750000001", "3", "2024", "", ""));

            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'A' AND AN = '29022024'"));
            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'A' AND MOIS = '01012024' AND AN = '31032024'"));
        }

        [Fact]
        public void AjoutTrimPrec1_Oui_SupprimeSeulementLaPeriodeConsultee()
        {
            // Adds a quarter-3 row C for the same FG and a quarter-3 row B for another FG,
            // 750000027.
            BaseDeTest.Creer(TableTrimestre
                + " INSERT INTO ACTIVITE VALUES ('750000019', '750000001', '01012024', '31032024', '3', 'C');"
                + " INSERT INTO ACTIVITE VALUES ('750000027', '750000001', '01012024', '31032024', '3', 'B');");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            // Answering Yes clears quarter 3 for FG 750000019 only: C goes, B stays, and the
            // quarter-2 row A is kept.
            BaseDeTest.Repondre(DialogResult.Yes, () => oTrtBD.AjoutTrimPrec1("", "ACTIVITE", new[] { "CODE" }, new string[0], "750000019", "750000001", "3", "2024", "", ""));

            Assert.Equal(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'C'"));
            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'A' AND AN = '29022024'"));
            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'B'"));
        }

        [Fact]
        public void ReqRegrpt_ColonnesApresLim_RequeteValide()
        {
            BaseDeTest.Creer("CREATE TABLE RES (FI TEXT, MOIS TEXT, AN TEXT, MONTANT NUMERIC, MLHONO NUMERIC, MLHONOA6 NUMERIC);"
                + " INSERT INTO RES VALUES ('750000019', '03', '2024', 10, 1, 2);");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            // RES has two columns beyond the four names passed with limit 4; the built query must
            // still run, and its first value is the FI of the only row.
            string sReq = oTrtBD.ReqRegrpt(new[] { "FI", "MOIS", "AN", "MONTANT" }, 4, "RES", 0, 1);

            Assert.Equal("750000019", BaseDeTest.Scalaire(sReq));
        }

        [Fact]
        public void ReqCopieNouvEnr_ColonnesApresLim_RequeteValide()
        {
            BaseDeTest.Creer("CREATE TABLE RES (FI TEXT, MOIS TEXT, NBR NUMERIC); INSERT INTO RES VALUES ('750000019', '03', 4);");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            // The same check for the copy query: three names with a limit of 2, and the first
            // value returned is the FI of the only row.
            string sReq = oTrtBD.ReqCopieNouvEnr("RES", 3, new[] { "FI", "MOIS", "NBR" }, 2, 0);

            Assert.Equal("750000019", BaseDeTest.Scalaire(sReq));
        }
    }
}
