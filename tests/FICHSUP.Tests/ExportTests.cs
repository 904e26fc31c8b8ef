using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using ePOP;
using FICHSUP.BDD;
using FICHSUP.Fichiers;
using FICHSUP.metier;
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
        public void Ecran_UnFichierEnregistreAbsentDeLaListe_LesAutresRestentCoches()
        {
            string sTravail = BaseDeTest.CreerDepuisBaseLivree();
            new IniFile(sTravail + "/FSDM.INI").IniWriteValue("STC", "CHEMIN_RETOUR_STC", "/tmp/retour");
            new DatabaseProcessor(new AccesBD()).CopieDataToBDD("TAG_STC", "MCOA;MCOZ;MCOB");

            using (new BaseDeTest.ExecutableDuProgramme())
            using (FrmListExportFichier oEcran = new FrmListExportFichier())
            {
                Assert.Equal(new object[] { "MCOA - Activite MCO, fichier A", "MCOB - Activite MCO, fichier B" }, Champ<CheckedListBox>(oEcran, "CheckFichiers").CheckedItems.Cast<object>());
            }
        }

        [Fact]
        public void TrPeriodeToDate_Periode0_VaJusquAuMoisDeDecembre()
        {
            CFonctions oFonc = new CFonctions();

            Assert.Equal(new[] { "01/01/2024", "31/12/2024" }, oFonc.TrPeriodeToDate("0", "2024", "/"));
            Assert.Equal(new[] { "01/12/2024", "31/12/2024" }, oFonc.TrPeriodeToDateMois("0", "2024", "/"));
        }

        [Fact]
        public void StringToDate_AnneeSurDeuxChiffres_EstLueSurQuatre()
        {
            Assert.Equal(new DateTime(2024, 12, 25), new CFonctions().StringToDate("251224"));
        }

        [Fact]
        public void StringToDate_DateSurSixChiffresEntoureeDeSeparateurs_EstLue()
        {
            Assert.Equal(new DateTime(2024, 12, 25), new CFonctions().StringToDate("/251224/"));
        }

        [Fact]
        public void RemplirFichierSep_EcritLesLignesSepareesParLeSeparateur()
        {
            BaseDeTest.Creer("CREATE TABLE T (A TEXT, B TEXT); INSERT INTO T VALUES ('x', '1');");
            string sFichier = Path.Combine(Path.GetTempPath(), "fichsup_" + Guid.NewGuid().ToString("N") + ".txt");

            using (StreamWriter oEcrivain = new StreamWriter(sFichier))
                new CFichierText().RemplirFichierSep("", oEcrivain, "T", "SELECT A, B FROM T", ";");

            Assert.Equal("x;1" + Environment.NewLine, File.ReadAllText(sFichier));
        }

        [Fact]
        public void FichierXml_ReaderRendLeLecteurOuvert()
        {
            string sRep = Path.Combine(Path.GetTempPath(), "fichsup_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sRep);
            File.WriteAllText(Path.Combine(sRep, "liste.xml"), "<Liste><Champ>a</Champ></Liste>");

            Assert.Equal(ReadState.Interactive, new CFichierXml("liste.xml", sRep).Reader.ReadState);
        }

        [Theory]
        [InlineData("<Liste><Champ>a</Champ><Champ>b</Champ><Fin>c</Fin></Liste>", "Liste:0:Pz0,Champ:1:Cr1,Fin:1:Cr1")]
        [InlineData("<Liste><Vide/><Champ>a</Champ></Liste>", "Liste:0:Pz0,Vide:1:,Champ:1:Cr1")]
        [InlineData("<Liste><Champ>a</Champ><Champ/><Fin>c</Fin></Liste>", "Liste:0:Pz0,Champ:1:Cr1,Fin:1:Cr1")]
        [InlineData("<Liste>a</Liste>", "Liste:0:Cr0")]
        public void DecrypteurXml_RendIndexEtTypeDeChaqueElement(string sXml, string sAttendu)
        {
            string sFichier = Path.Combine(Path.GetTempPath(), "fichsup_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(sFichier, sXml);

            CFichierXml[] tElements = new CFichierXml().DecrypteurXml(sFichier, 3);

            Assert.NotNull(tElements);
            Assert.Equal(sAttendu, string.Join(",", tElements.Where(o => o != null).Select(o => o.NomElem + ":" + o.Index + ":" + o.Type)));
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
