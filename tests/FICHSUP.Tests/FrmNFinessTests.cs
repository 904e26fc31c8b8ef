using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FICHSUP.BDD;
using FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP;
using QUATEVIA.API.PP.UTILS.BD;
using Quatevia.ControlFiness;
using Xunit;

namespace FICHSUP.Tests
{
    /// <summary>
    /// Fichier > Paramètres FINESS sur la base livrée
    /// </summary>
    public class FrmNFinessTests : IDisposable
    {
        private readonly BaseDeTest.ExecutableDuProgramme _oExecutable = new BaseDeTest.ExecutableDuProgramme();

        public FrmNFinessTests()
        {
            BaseDeTest.CreerDepuisBaseLivree();
        }

        public void Dispose()
        {
            _oExecutable.Dispose();
        }

        private static T Ctrl<T>(Form frm, string sNom) where T : Control
        {
            return (T)frm.Controls.Find(sNom, true).Single();
        }

        /// <summary>
        /// Clique Valider ; la boîte de message affichée est fermée et son texte rendu
        /// </summary>
        private static string Valider(FrmNFiness frm)
        {
            return BaseDeTest.Repondre(DialogResult.OK, () => typeof(FrmNFiness).GetMethod("quateviaButtonValider_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(frm, new object[] { frm.quateviaButtonValider, EventArgs.Empty })).LastOrDefault();
        }

        [Fact]
        public void Valider_FinessConnu_Enregistre()
        {
            FrmNFiness frm = new FrmNFiness();
            frm.Show();
            Assert.Equal("750000001", Ctrl<TextBox>(frm, "quateviaTextboxFiness").Text);
            Assert.Equal("V01", Ctrl<ComboBox>(frm, "quateviaComboFormat").SelectedValue);
            Assert.Equal("2024", Ctrl<ComboBox>(frm, "quateviaComboVersionSyntaxe").Text);
            Ctrl<ComboBox>(frm, "quateviaComboFormat").SelectedValue = "V02";
            Ctrl<ComboBox>(frm, "quateviaComboVersionSyntaxe").SelectedValue = "2023";

            Assert.Equal("Enregistrement terminé.", Valider(frm));

            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());
            Assert.Equal("750000001", oTrtBD.RechBDDParamByNom("NumFiness"));
            Assert.Equal("V02", oTrtBD.RechBDDParamByNom("VersionSyntaxe"));
            Assert.Equal("2023", oTrtBD.RechBDDParamByNom("Version"));
            Assert.Equal("1", oTrtBD.RechBDDParamByNom("ChkOPError"));
            Assert.Equal("0", oTrtBD.RechBDDParamByNom("ChkOPErrorC"));
            Assert.True(frm.IsDisposed);
        }

        [Theory]
        [InlineData("123456789")]
        [InlineData("920000005")]
        public void Valider_FinessAbsentOuHorsMco_RefuseSansEnregistrer(string sFiness)
        {
            FrmNFiness frm = new FrmNFiness();
            frm.Show();
            Ctrl<TextBox>(frm, "quateviaTextboxFiness").Text = sFiness;
            Ctrl<ComboBox>(frm, "quateviaComboVersionSyntaxe").SelectedValue = "2023";

            Assert.Equal("System.Exception :MCO : Le numero FINESS est absent de la liste de référence pour l'année", Valider(frm));

            DatabaseProcessor oTrtBD = new DatabaseProcessor(new AccesBD());
            Assert.Equal("750000001", oTrtBD.RechBDDParamByNom("NumFiness"));
            Assert.Equal("2024", oTrtBD.RechBDDParamByNom("Version"));
            Assert.False(frm.IsDisposed);
            frm.Dispose();
        }

        [Fact]
        public void RechListFinessParCol_ParFinessEtablissementEtMco()
        {
            CtrlFinessSrv oSrv = new CtrlFinessSrv(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Finess.db"));

            Assert.Equal(3, oSrv.RechListFinessParCol(NomColonne.noFiness, "750000001").Count);
            CtrlFiness oSite = oSrv.RechListFinessParCol(NomColonne.Eta, "750000027").Single();
            Assert.Equal("CENTRE HOSPITALIER EXEMPLE - SITE NORD", oSite.RaisonSociale);
            Assert.Equal("2023", oSite.Annee);
            CtrlFiness oClinique = oSrv.RechListFinessParCol(NomColonne.Mco, "920000005").Single();
            Assert.Equal("920000013", oClinique.NoFinessEta);
            Assert.Equal("", oClinique.Mco);
            Assert.Empty(oSrv.RechListFinessParCol(NomColonne.Finess, "750000019"));
        }

        [Fact]
        public void QuitterLeChampFiness_AvecUneLettre_NeRetientPasLeFocus()
        {
            FrmNFiness frm = new FrmNFiness();
            frm.Show();
            Ctrl<TextBox>(frm, "quateviaTextboxFiness").Text = "2A0000001";
            bool bValide = false;

            Assert.Empty(BaseDeTest.Repondre(DialogResult.OK, () => bValide = frm.ValidateChildren()));
            Assert.True(bValide);
            frm.Dispose();
        }
    }
}
