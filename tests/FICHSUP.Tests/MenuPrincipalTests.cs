using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FICHSUP.BDD;
using FICHSUP_T2A7;
using QUATEVIA.API.PP.UTILS.BD;
using Xunit;

namespace FICHSUP.Tests
{
    public class MenuPrincipalTests : IDisposable
    {
        private readonly BaseDeTest.ExecutableDuProgramme _oExecutable = new BaseDeTest.ExecutableDuProgramme();

        public void Dispose()
        {
            _oExecutable.Dispose();
        }

        // Répertoire de travail de la base livrée, avec les références livrées
        private static void PreparerTravail(string sTypeFichier, string sMenusStc)
        {
            string sRep = BaseDeTest.CreerDepuisBaseLivree();
            foreach (string sFichier in Directory.GetFiles(Path.Combine(BaseDeTest.DossierProgramme(), "Travail", "Reference")))
                File.Copy(sFichier, Path.Combine(sRep, "Reference", Path.GetFileName(sFichier)));
            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());
            oTrtBD.CopieDataToBDD("TYPE_FICHIER", sTypeFichier);
            oTrtBD.CopieDataToBDD("MENUS_STC", sMenusStc);
        }

        private static bool Visible(MenuPrincipal oMenu, string sNom)
        {
            return ((MenuItem)typeof(MenuPrincipal).GetField(sNom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(oMenu)).Visible;
        }

        [Fact]
        public void Demarrage_TypePMSI_MenuFinessEtReferencesImportees()
        {
            PreparerTravail("PMSI", "LAC");

            using (MenuPrincipal oMenu = new MenuPrincipal())
            {
                Assert.True(Visible(oMenu, "mnuFichElecFiness"));
                Assert.False(Visible(oMenu, "FichSTC"));
            }
            Assert.NotEqual(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM REF_ATU"));
            Assert.NotEqual(0L, BaseDeTest.Scalaire("SELECT COUNT(*) FROM T2A_BM"));
        }

        [Fact]
        public void Demarrage_TypeSTC_SeulsLesMenusDeMENUS_STC()
        {
            PreparerTravail("STC", "LAC;SMUR;INCONNU");

            using (MenuPrincipal oMenu = new MenuPrincipal())
            {
                Assert.False(Visible(oMenu, "mnuFichElecFiness"));
                Assert.True(Visible(oMenu, "FichSTC"));
                Assert.True(Visible(oMenu, "mnuStat_Lac"));
                Assert.True(Visible(oMenu, "mnuStat_Smur"));
                Assert.False(Visible(oMenu, "mnuStc_BphNbAct"));
                Assert.False(Visible(oMenu, "mnuStc_Usmp"));
            }
        }
    }
}
