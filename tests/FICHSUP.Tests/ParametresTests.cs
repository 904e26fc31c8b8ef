using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Quatevia.Outils.ParamRep;
using Xunit;
using Reglages = Quatevia.Outils.ParamRep.Properties.Settings;

namespace FICHSUP.Tests
{
    public class ParametresTests
    {
        [Fact]
        public void FrmParam_Valider_EnregistreLeRepertoireChoisi()
        {
            string sChoisi = Path.Combine(Path.GetTempPath(), "travail_choisi");
            using (FrmParam oFrm = new FrmParam())
            {
                oFrm.Controls["txtRepertoireTravail"].Text = sChoisi;
                typeof(FrmParam).GetMethod("btnValider_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oFrm, new object[] { oFrm, EventArgs.Empty });
            }
            Reglages.Default.RepertoireTravail = "";

            Reglages.Default.Reload();

            Assert.Equal(sChoisi, Reglages.Default.RepertoireTravail);
        }

        [Fact]
        public void ExporterPuisImporter_RestaureLeRepertoire()
        {
            string sFichier = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            Reglages.Default.RepertoireTravail = "/srv/fichsup/travail";
            Reglages.Default.RepertoireSauvegarde = "";
            Assert.True(ParamRepertoire.ExporterParametre("FICHSUP", sFichier));
            Reglages.Default.RepertoireTravail = "/autre";
            Reglages.Default.RepertoireSauvegarde = "/autre/sauvegarde";
            Reglages.Default.Save();

            Assert.True(ParamRepertoire.ImporterParametre(sFichier, Path.Combine(Path.GetTempPath(), "FICHSUP_import")));
            Reglages.Default.Reload();

            Assert.Equal("/srv/fichsup/travail", Reglages.Default.RepertoireTravail);
            Assert.Equal("", Reglages.Default.RepertoireSauvegarde);
        }

        [Fact]
        public void ImporterParametre_FichierAbsent_RetourneFaux()
        {
            Assert.False(ParamRepertoire.ImporterParametre(Path.Combine(Path.GetTempPath(), "absent.xml"), Path.GetTempPath()));
        }

        [Fact]
        public void CalculVersion_ChangeQuandUnFichierChange()
        {
            string sA = Path.GetTempFileName(), sB = Path.GetTempFileName();
            File.WriteAllText(sA, "FICHSUP");
            File.WriteAllText(sB, "version 1");
            string sAvant = Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(new[] { sA, sB });

            File.WriteAllText(sB, "version 2");
            string sApres = Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(new[] { sA, sB });

            Assert.Matches("^[0-9A-F]{32}$", sAvant);
            Assert.NotEqual(sAvant, sApres);
        }

        [Fact]
        public void Apropos_AfficheLaVersionDuFichierDeConfiguration()
        {
            string sPathApplication = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

            using (nsApropos.Apropos oFrm = new nsApropos.Apropos(sPathApplication))
            {
                Assert.Equal("Version 7.0.0", oFrm.Controls["lblVersion"].Text);
            }
        }
    }
}
