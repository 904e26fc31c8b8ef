using System;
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

        [Fact]
        public void CalculTrimPrec_Trimestre4A_RendLe3ADeLAnneePrecedente()
        {
            Assert.Equal("3A-2023", new CFonctions().CalculTrimPrec("4A", "2024"));
        }
    }
}
