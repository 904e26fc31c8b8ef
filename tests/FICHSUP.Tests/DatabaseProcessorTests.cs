using System;
using System.Linq;
using System.Windows.Forms;
using FICHSUP.BDD;
using QUATEVIA.API.PP.UTILS.BD;
using Xunit;

namespace FICHSUP.Tests
{
    public class DatabaseProcessorTests
    {
        [Fact]
        public void CopieDataToBDD_PuisRechBDDParamByNom_RendLaValeur()
        {
            BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT); INSERT INTO VARSTRUCT VALUES ('NumFiness', '');");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            oTrtBD.CopieDataToBDD("NumFiness", "l'hôpital 750000019");

            Assert.Equal("l'hôpital 750000019", oTrtBD.RechBDDParamByNom("NumFiness"));
        }

        [Fact]
        public void RechBDDParamByNom_VariableAbsente_Exception()
        {
            BaseDeTest.Creer("CREATE TABLE VARSTRUCT (CODVAR TEXT, VALEUR TEXT);");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            Exception ex = Assert.Throws<Exception>(() => oTrtBD.RechBDDParamByNom("TYPE_FICHIER"));
            Assert.Contains("TYPE_FICHIER", ex.Message);
        }

        private const string TableTrimestre = "CREATE TABLE ACTIVITE (FG TEXT, FI TEXT, MOIS TEXT, AN TEXT, TRIM TEXT, CODE TEXT);"
            + " CREATE TABLE TMP1 (FG TEXT, FI TEXT, MOIS TEXT, AN TEXT, TRIM TEXT, CODE TEXT);"
            // trimestre précédent (2) de 2024 : MOIS/AN '01012024'/'29022024' ; trimestre 3 : '01012024'/'31032024'
            + " INSERT INTO ACTIVITE VALUES ('750000019', '750000001', '01012024', '29022024', '2', 'A');";

        /// <summary>
        /// Lance l'action ; la boîte de message affichée est fermée avec la réponse dReponse
        /// </summary>
        private static void Repondre(DialogResult dReponse, Action oAction)
        {
            Timer oMinuterie = new Timer { Interval = 100 };
            oMinuterie.Tick += (s, e) =>
            {
                Form oBoite = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (oBoite == null) return;
                oBoite.DialogResult = dReponse;
            };
            oMinuterie.Start();
            oAction();
            oMinuterie.Dispose();
        }

        [Fact]
        public void AjoutTrimPrec1_Non_ReporteAuTrimestreCourantSansDoublon()
        {
            BaseDeTest.Creer(TableTrimestre);
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            Repondre(DialogResult.No, () => oTrtBD.AjoutTrimPrec1("", "ACTIVITE", new[] { "CODE" }, new string[0], "750000019", "750000001", "3", "2024", "", ""));

            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'A' AND AN = '29022024'"));
            Assert.Equal(1L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM ACTIVITE WHERE CODE = 'A' AND MOIS = '01012024' AND AN = '31032024'"));
        }

        [Fact]
        public void AjoutTrimPrec1_Oui_SupprimeSeulementLaPeriodeConsultee()
        {
            BaseDeTest.Creer(TableTrimestre
                + " INSERT INTO ACTIVITE VALUES ('750000019', '750000001', '01012024', '31032024', '3', 'C');"
                + " INSERT INTO ACTIVITE VALUES ('750000027', '750000001', '01012024', '31032024', '3', 'B');");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            Repondre(DialogResult.Yes, () => oTrtBD.AjoutTrimPrec1("", "ACTIVITE", new[] { "CODE" }, new string[0], "750000019", "750000001", "3", "2024", "", ""));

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

            string sReq = oTrtBD.ReqRegrpt(new[] { "FI", "MOIS", "AN", "MONTANT" }, 4, "RES", 0, 1);

            Assert.Equal("750000019", BaseDeTest.Scalaire(sReq));
        }

        [Fact]
        public void ReqCopieNouvEnr_ColonnesApresLim_RequeteValide()
        {
            BaseDeTest.Creer("CREATE TABLE RES (FI TEXT, MOIS TEXT, NBR NUMERIC); INSERT INTO RES VALUES ('750000019', '03', 4);");
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());

            string sReq = oTrtBD.ReqCopieNouvEnr("RES", 3, new[] { "FI", "MOIS", "NBR" }, 2, 0);

            Assert.Equal("750000019", BaseDeTest.Scalaire(sReq));
        }
    }
}
