using System.IO;
using FICHSUP.BDD;
using QUATEVIA.API.PP.UTILS.BD;
using Xunit;

namespace FICHSUP.Tests
{
    public class MenuPrincipalTests
    {
        // Répertoire de travail de la base livrée, avec les références livrées
        private static string PreparerTravail(string sTypeFichier, string sMenusStc)
        {
            string sRep = BaseDeTest.CreerDepuisBaseLivree();
            foreach (string sFichier in Directory.GetFiles(Path.Combine(BaseDeTest.DossierProgramme(), "Travail", "Reference")))
                File.Copy(sFichier, Path.Combine(sRep, "Reference", Path.GetFileName(sFichier)));
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());
            oTrtBD.CopieDataToBDD("TYPE_FICHIER", sTypeFichier);
            oTrtBD.CopieDataToBDD("MENUS_STC", sMenusStc);
            return sRep;
        }

        [Fact]
        public void Demarrage_TypePMSI_MenuFinessEtReferencesImportees()
        {
            string sRep = PreparerTravail("PMSI", "LAC");

            string[] sMenus = Lanceur.MenusVisibles(sRep);

            Assert.Contains("mnuFichElecFiness", sMenus);
            Assert.DoesNotContain("FichSTC", sMenus);
            Assert.NotEqual(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM REF_ATU"));
            Assert.NotEqual(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM T2A_BM"));
        }

        [Fact]
        public void Demarrage_TypeSTC_SeulsLesMenusDeMENUS_STC()
        {
            string sRep = PreparerTravail("STC", "LAC;SMUR;INCONNU");

            string[] sMenus = Lanceur.MenusVisibles(sRep);

            Assert.DoesNotContain("mnuFichElecFiness", sMenus);
            Assert.Contains("FichSTC", sMenus);
            Assert.Contains("mnuStat_Lac", sMenus);
            Assert.Contains("mnuStat_Smur", sMenus);
            Assert.DoesNotContain("mnuStc_BphNbAct", sMenus);
            Assert.DoesNotContain("mnuStc_Usmp", sMenus);
        }
    }
}
