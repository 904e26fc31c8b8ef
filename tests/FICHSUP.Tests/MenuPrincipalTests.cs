using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FICHSUP.BDD;
using FICHSUP_T2A7;
using FICHSUP_T2A7.Classe;
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS.DESIGN;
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

        [Fact]
        public void Montant_SansPoint_ChiffresSeulsCommeAvecDecimales()
        {
            Util oUtil = new Util();

            Assert.Equal("1200", oUtil.Montant("12"));
            Assert.Equal("12.00", oUtil.MaskMontant(oUtil.Montant("12")));
        }

        [Fact]
        public void MontantKeyPress_PointSaisi_Accepte()
        {
            KeyPressEventArgs e = new KeyPressEventArgs('.');

            new Util().Montant_KeyPress(new QUATEVIATextbox { Text = "12" }, e);

            Assert.False(e.Handled);
        }

        // Grille d'un écran affiché, remplie par RemplirDataGrid : une ligne, la première colonne à la valeur longue
        private static QUATEVIADataGrid Grille(Util oUtil, Form oEcran, int iNbColonnes)
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("T");
            string[] tColonnes = new string[iNbColonnes];
            for (int i = 0; i < iNbColonnes; i++)
                dt.Columns.Add(tColonnes[i] = "C" + i);
            DataRow dr = dt.Rows.Add();
            for (int i = 0; i < iNbColonnes; i++)
                dr[i] = i == 0 ? "CENTRE HOSPITALIER EXEMPLE - SITE NORD" : "x";
            QUATEVIADataGrid oGrille = new QUATEVIADataGrid();
            oUtil.RemplirDataGrid(oGrille, ds, tColonnes, tColonnes);
            oEcran.Controls.Add(oGrille);
            oEcran.Show();
            return oGrille;
        }

        [Fact]
        public void AjustementColonnes_PlusDeVingtColonnes()
        {
            Util oUtil = new Util();
            using (Form oEcran = new Form())
            {
                QUATEVIADataGrid oGrille = Grille(oUtil, oEcran, 21);

                oUtil.DataGridColumnAutoResize(ref oGrille, 0);

                Assert.True(oGrille.TableStyles["T"].GridColumnStyles[20].Width > 0);
            }
        }

        [Fact]
        public void AjustementColonnes_PremiereColonneALaLargeurDeSesDonnees()
        {
            Util oUtil = new Util();
            using (Form oEcran = new Form())
            {
                QUATEVIADataGrid oGrille = Grille(oUtil, oEcran, 2);

                oUtil.DataGridColumnAutoResize(ref oGrille, 0);

                Assert.True(oGrille.TableStyles["T"].GridColumnStyles[0].Width > 100);
            }
        }
    }
}
