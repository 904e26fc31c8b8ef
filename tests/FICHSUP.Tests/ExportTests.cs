using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ePOP;
using FICHSUP.BDD;
using FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP;
using QUATEVIA.API.PP.UTILS.BD;
using Quatevia.ePOP3;
using Xunit;

namespace FICHSUP.Tests
{
    public class ExportTests
    {
        [Fact]
        public void IniFile_EcritPuisLitLaValeur()
        {
            string sIni = Path.Combine(Path.GetTempPath(), "fichsup_" + Guid.NewGuid().ToString("N") + ".ini");
            IniFile oIni = new IniFile(sIni);

            oIni.IniWriteValue("STC", "CHEMIN_RETOUR_STC", "/tmp/retour");

            Assert.Equal("/tmp/retour", new IniFile(sIni).IniReadValue("STC", "CHEMIN_RETOUR_STC"));
        }

        [Fact]
        public void EPOPArchive_ContientLeFichier_EtUneEntreeAbsenteLeveUneException()
        {
            string sRep = Path.Combine(Path.GetTempPath(), "fichsup_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sRep);
            string sFichier = Path.Combine(sRep, "750000001.2024.01.A01");
            File.WriteAllText(sFichier, "ligne 1");
            ePOPArchive oArchive = new ePOPArchive { DatafileName = "datafile", RepertoireTemporaire = sRep, ArchiveFilePath = Path.Combine(sRep, "archive.txt") };
            oArchive.ajoutFichier(sFichier);

            oArchive.construitArchive();
            oArchive.verifieArchive(oArchive.ArchiveFilePath);

            oArchive.ajoutFichier(Path.Combine(sRep, "absent.txt"));
            Assert.Throws<Exception>(() => oArchive.verifieArchive(oArchive.ArchiveFilePath));
        }

        [Fact]
        public void Ecran_SOuvreAvecSesListesRempliesDepuisLaBase()
        {
            string sTravail = BaseDeTest.CreerDepuisBaseLivree();
            new IniFile(sTravail + "/FSDM.INI").IniWriteValue("STC", "CHEMIN_RETOUR_STC", "/tmp/retour");

            using (new BaseDeTest.ExecutableDuProgramme())
            using (FrmListExportFichier oEcran = new FrmListExportFichier())
            {
                ComboBox oPeriode = Champ<ComboBox>(oEcran, "LGCperiode");
                ComboBox oAnnee = Champ<ComboBox>(oEcran, "LGCannee");
                CheckedListBox oFichiers = Champ<CheckedListBox>(oEcran, "CheckFichiers");
                Assert.Equal("750000001", Champ<TextBox>(oEcran, "LGCnomSauv").Text);
                Assert.Equal("/tmp/retour", Champ<TextBox>(oEcran, "LGCPeriodeEtab").Text);
                Assert.Equal("01:01,02,03,12", oPeriode.SelectedValue + ":" + Valeurs(oPeriode));
                Assert.Equal("2024:2023,2024", oAnnee.SelectedValue + ":" + Valeurs(oAnnee));
                Assert.Equal(new object[] { "MCOA - Activite MCO, fichier A", "MCOB - Activite MCO, fichier B" }, oFichiers.CheckedItems.Cast<object>());
                Assert.Equal(3, oFichiers.Items.Count);
            }
        }

        private static string Valeurs(ComboBox oCombo)
        {
            return string.Join(",", oCombo.Items.Cast<object>().Select(o => ((System.Data.DataRowView)o)[oCombo.ValueMember]));
        }

        private static T Champ<T>(object oObjet, string sNom)
        {
            return (T)oObjet.GetType().GetField(sNom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oObjet);
        }

        [Fact]
        public void Ecran_MatriculeLuDansLeNumeroFinessEtNonDansLeModeDEnvoi()
        {
            BaseDeTest.CreerDepuisBaseLivree();
            new DatabaseProcessor(new AccesBD()).CopieDataToBDD("PMSI_MODE_EXPORT", "2");

            using (new BaseDeTest.ExecutableDuProgramme())
            using (FrmListExportFichier oEcran = new FrmListExportFichier())
            {
                Assert.Equal("750000001", Champ<TextBox>(oEcran, "LGCnomSauv").Text);
            }
        }

        [Fact]
        public void Ecran_PeriodeParDefautAbsenteDeLaListe_LErreurArriveAuMenu()
        {
            BaseDeTest.CreerDepuisBaseLivree();
            new DatabaseProcessor(new AccesBD()).CopieDataToBDD("CTBNMPERIODESELECT", "07");

            using (new BaseDeTest.ExecutableDuProgramme())
            {
                Assert.Throws<NullReferenceException>(() => new FrmListExportFichier());
            }
        }

        [Fact]
        public void Export_ListeFiness_LitLeModeleDeHAD_S51()
        {
            string sTravail = BaseDeTest.CreerDepuisBaseLivree();
            File.Copy(Path.Combine(BaseDeTest.DossierProgramme(), "Travail", "Reference", "ModeleExport.xml"), sTravail + "/Reference/ModeleExport.xml");
            DataTable oInfos = new DataTable();
            foreach (string sColonne in new[] { "MODE_EXPORT", "varFichSup", "TYPE_ARCHIVE", "MODELE" })
                oInfos.Columns.Add(sColonne);
            DataRow oLigne = oInfos.Rows.Add("STC", "LISTE_FINESS", "LISTE_FINESS", "");

            using (new BaseDeTest.ExecutableDuProgramme())
            using (FrmListExportFichier oEcran = new FrmListExportFichier())
            {
                MethodInfo oFormatage = typeof(FrmListExportFichier).GetMethod("FormatageExport", BindingFlags.Instance | BindingFlags.NonPublic);
                Exception oErreur = Assert.Throws<TargetInvocationException>(() => oFormatage.Invoke(oEcran, new object[] { oLigne, sTravail + "/Temp/LISTE_FINESS.xml", "LISTE_FINESS - Liste des FINESS" })).InnerException;

                // Le modèle est lu ; l'export s'arrête ensuite au nom de table caché
                Assert.IsType<NullReferenceException>(oErreur);
                Assert.Equal("Datatable is empty.", oErreur.Message);
            }
        }
    }
}
