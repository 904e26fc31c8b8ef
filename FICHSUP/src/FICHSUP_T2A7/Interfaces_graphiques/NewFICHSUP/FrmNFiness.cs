#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.DESIGN;
using QUATEVIADesign;

#endregion

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    /// <summary>
    /// Dialog editing the Finess number, file format, syntax version and error mode, each stored as
    /// a named parameter through _oTrtBD and read back on Load.
    /// </summary>
    public class FrmNFiness : FrmFS
    {
        private System.ComponentModel.IContainer components;

        private Label quateviaLabel1;
        private Label quateviaLabel3;
        private Label quateviaLabel4;
        private QUATEVIAComboBox quateviaComboVersionSyntaxe;
        private QUATEVIAComboBox quateviaComboFormat;

        private QUATEVIATextbox quateviaTextboxFiness;

        private RadioButton quateviaRadioButtonErrorF;

        private GroupBox quateviaGroupBox1;

        private FICHSUP.BDD.DatabaseProcessor _oTrtBD;
        private FICHSUP_T2A7.Classe.Util _oUtil;
        private RadioButton quateviaRadioButtonErrorC;
        private String _PathApplication;

        public FrmNFiness()
        {
            // InitializeComponent never assigns components, so Dispose only reaches base.Dispose.
            components = null;
            try
            {
                InitializeComponent();

                FileInfo oFileInfo = new FileInfo(Application.ExecutablePath);

                _PathApplication = oFileInfo.DirectoryName;
                _oUtil = new Classe.Util();

                // This is the same processor object as _oUtil's, so parameters read on Load and
                // written on save go through one instance.
                _oTrtBD = _oUtil._oTrtBD;
            }
            catch
            {
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager Resources =
                new System.ComponentModel.ComponentResourceManager(typeof (FrmNFiness));
            this.quateviaLabel1 = new System.Windows.Forms.Label();
            this.quateviaLabel3 = new System.Windows.Forms.Label();
            this.quateviaLabel4 = new System.Windows.Forms.Label();
            this.quateviaComboVersionSyntaxe = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
            this.quateviaComboFormat = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
            this.quateviaTextboxFiness = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox();
            this.quateviaRadioButtonErrorF = new System.Windows.Forms.RadioButton();
            this.quateviaGroupBox1 = new System.Windows.Forms.GroupBox();
            this.quateviaRadioButtonErrorC = new System.Windows.Forms.RadioButton();
            this.quateviaGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Location = new System.Drawing.Point(36, 193);
            this.quateviaButtonValider.Size = new System.Drawing.Size(88, 28);
            this.quateviaButtonValider.TabIndex = 5;
            this.quateviaButtonValider.Click += new System.EventHandler(this.quateviaButtonValider_Click);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Location = new System.Drawing.Point(140, 193);
            this.quateviaButtonAnnuler.Size = new System.Drawing.Size(88, 28);
            this.quateviaButtonAnnuler.TabIndex = 6;
            // 
            // quateviaLabelTitre
            // 
            this.quateviaLabelTitre.Size = new System.Drawing.Size(274, 24);
            // 
            // quateviaLabel1
            // 
            this.quateviaLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                           System.Drawing.FontStyle.Bold,
                                                           System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaLabel1.Location = new System.Drawing.Point(8, 25);
            this.quateviaLabel1.Name = "quateviaLabel1";
            this.quateviaLabel1.Size = new System.Drawing.Size(64, 32);
            this.quateviaLabel1.TabIndex = 80;
            this.quateviaLabel1.Text = "Finess :";
            this.quateviaLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // quateviaLabel3
            // 
            this.quateviaLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                           System.Drawing.FontStyle.Bold,
                                                           System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaLabel3.Location = new System.Drawing.Point(8, 55);
            this.quateviaLabel3.Name = "quateviaLabel3";
            this.quateviaLabel3.Size = new System.Drawing.Size(72, 32);
            this.quateviaLabel3.TabIndex = 82;
            this.quateviaLabel3.Text = "Format :";
            this.quateviaLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // quateviaLabel4
            // 
            this.quateviaLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                           System.Drawing.FontStyle.Bold,
                                                           System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaLabel4.Location = new System.Drawing.Point(8, 87);
            this.quateviaLabel4.Name = "quateviaLabel4";
            this.quateviaLabel4.Size = new System.Drawing.Size(72, 32);
            this.quateviaLabel4.TabIndex = 84;
            this.quateviaLabel4.Text = "Version :";
            this.quateviaLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // quateviaComboVersionSyntaxe
            // 
            this.quateviaComboVersionSyntaxe.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                                                       System.Drawing.FontStyle.Bold,
                                                                       System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaComboVersionSyntaxe.Location = new System.Drawing.Point(80, 87);
            this.quateviaComboVersionSyntaxe.Name = "quateviaComboVersionSyntaxe";
            this.quateviaComboVersionSyntaxe.Size = new System.Drawing.Size(176, 24);
            this.quateviaComboVersionSyntaxe.TabIndex = 2;
            this.quateviaComboVersionSyntaxe.Text = "quateviaComboVersionSyntaxe";
            // 
            // quateviaComboFormat
            // 
            this.quateviaComboFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                                                System.Drawing.FontStyle.Bold,
                                                                System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaComboFormat.Location = new System.Drawing.Point(80, 55);
            this.quateviaComboFormat.Name = "quateviaComboFormat";
            this.quateviaComboFormat.Size = new System.Drawing.Size(176, 24);
            this.quateviaComboFormat.TabIndex = 1;
            this.quateviaComboFormat.Text = "quateviaComboFormat";
            // 
            // quateviaTextboxFiness
            // 
            this.quateviaTextboxFiness.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.quateviaTextboxFiness.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F,
                                                                 System.Drawing.FontStyle.Bold,
                                                                 System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaTextboxFiness.Location = new System.Drawing.Point(80, 31);
            this.quateviaTextboxFiness.MaxLength = 9;
            this.quateviaTextboxFiness.Name = "quateviaTextboxFiness";
            this.quateviaTextboxFiness.Size = new System.Drawing.Size(176, 22);
            this.quateviaTextboxFiness.TabIndex = 0;
            this.quateviaTextboxFiness.Text = "quateviaTextboxFiness";
            this.quateviaTextboxFiness.Validating += new System.ComponentModel.CancelEventHandler(this.quateviaTextboxFiness_Validating);
            // 
            // quateviaRadioButtonErrorF
            // 
            this.quateviaRadioButtonErrorF.Checked = true;
            this.quateviaRadioButtonErrorF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                                     System.Drawing.FontStyle.Bold,
                                                                     System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaRadioButtonErrorF.Location = new System.Drawing.Point(7, 19);
            this.quateviaRadioButtonErrorF.Name = "quateviaRadioButtonErrorF";
            this.quateviaRadioButtonErrorF.Size = new System.Drawing.Size(242, 21);
            this.quateviaRadioButtonErrorF.TabIndex = 3;
            this.quateviaRadioButtonErrorF.TabStop = true;
            this.quateviaRadioButtonErrorF.Text = "Erreurs fixes ou facultatives - Erreurs sans action corrective";
            // 
            // quateviaGroupBox1
            // 
            this.quateviaGroupBox1.Controls.Add(this.quateviaRadioButtonErrorC);
            this.quateviaGroupBox1.Controls.Add(this.quateviaRadioButtonErrorF);
            this.quateviaGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                              System.Drawing.FontStyle.Bold,
                                                              System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaGroupBox1.Location = new System.Drawing.Point(8, 115);
            this.quateviaGroupBox1.Name = "quateviaGroupBox1";
            this.quateviaGroupBox1.Size = new System.Drawing.Size(256, 60);
            this.quateviaGroupBox1.TabIndex = 88;
            this.quateviaGroupBox1.TabStop = false;
            this.quateviaGroupBox1.Text = "Choix des erreurs à prendre en compte";
            // 
            // quateviaRadioButtonErrorC
            // 
            this.quateviaRadioButtonErrorC.Enabled = false;
            this.quateviaRadioButtonErrorC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
                                                                     System.Drawing.FontStyle.Bold,
                                                                     System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.quateviaRadioButtonErrorC.Location = new System.Drawing.Point(7, 28);
            this.quateviaRadioButtonErrorC.Name = "quateviaRadioButtonErrorC";
            this.quateviaRadioButtonErrorC.Size = new System.Drawing.Size(242, 21);
            this.quateviaRadioButtonErrorC.TabIndex = 3;
            this.quateviaRadioButtonErrorC.Text = "Erreurs conditionnelles - Erreurs avec actions correctives";
            // 
            // FrmNFiness
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(274, 236);
            this.Controls.Add(this.quateviaGroupBox1);
            this.Controls.Add(this.quateviaTextboxFiness);
            this.Controls.Add(this.quateviaComboVersionSyntaxe);
            this.Controls.Add(this.quateviaLabel4);
            this.Controls.Add(this.quateviaLabel3);
            this.Controls.Add(this.quateviaLabel1);
            this.Controls.Add(this.quateviaComboFormat);
            this.Icon = ((System.Drawing.Icon) (Resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(290, 274);
            this.MinimumSize = new System.Drawing.Size(290, 274);
            this.Name = "FrmNFiness";
            this.Load += new System.EventHandler(this.FrmNFiness_Load);
            this.Controls.SetChildIndex(this.quateviaComboFormat, 0);
            this.Controls.SetChildIndex(this.quateviaLabel1, 0);
            this.Controls.SetChildIndex(this.quateviaLabel3, 0);
            this.Controls.SetChildIndex(this.quateviaLabel4, 0);
            this.Controls.SetChildIndex(this.quateviaComboVersionSyntaxe, 0);
            this.Controls.SetChildIndex(this.quateviaTextboxFiness, 0);
            this.Controls.SetChildIndex(this.quateviaGroupBox1, 0);
            this.Controls.SetChildIndex(this.quateviaLabelTitre, 0);
            this.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.quateviaGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }

        #region Gestion des evenements

        private void quateviaButtonValider_Click(object sender, EventArgs e)
        {
            FICHSUP.Format.FormatChecker oFmt = new FICHSUP.Format.FormatChecker();
            try
            {
                // When VerifFmtFiness returns false, nothing is saved and the form stays open.
                if (
                    oFmt.VerifFmtFiness(_oUtil._PathApplication, quateviaTextboxFiness.Text,
                                        quateviaComboVersionSyntaxe.Text))
                {
                    // Lu avant toute écriture : sans format choisi, rien n'est enregistré
                    String sVersionSyntaxe = quateviaComboFormat.SelectedValue.ToString();
                    // Writes run one by one with no rollback: if one throws, those before it stay
                    // saved, the error message is shown and the form stays open.
                    _oTrtBD.CopieDataToBDD("NumFiness", quateviaTextboxFiness.Text);
                    _oTrtBD.CopieDataToBDD("VersionSyntaxe", sVersionSyntaxe);
                    _oTrtBD.CopieDataToBDD("Version", quateviaComboVersionSyntaxe.Text);
                    // Convert.ToByte(bool) gives 1 or 0, so these store "1" or "0"; Load treats
                    // only "1" in ChkOPErrorC as conditional mode.
                    _oTrtBD.CopieDataToBDD("ChkOPError",
                                           System.Convert.ToByte(quateviaRadioButtonErrorF.Checked).ToString());
                    _oTrtBD.CopieDataToBDD("ChkOPErrorC",
                                           System.Convert.ToByte(quateviaRadioButtonErrorC.Checked).ToString());

                    MessageBox.Show("Enregistrement terminé.", "Enregistrement terminé.", MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                    // Close termine ShowDialog (MenuPrincipal libère ensuite la fenêtre) ; sous Mono, Dispose ici laisse la fenêtre principale bloquée
                    Close();
                }
            }
            catch (FormatException ex)
            {
                // This must come before the general catch; only format errors get the extra hint
                // on the expected 9-character Finess layout.
                MessageBox.Show(
                    ex.GetBaseException().GetType() + " :" + ex.GetBaseException().Message +
                    "\r\n Les Finess doivent etre sur 9 caracteres dont le premier issu de [021,022,023,024,031,043,]. \r\nLes 8 caracteres suivants doivent etre numeriques.",
                    "FMT spécifique", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.GetBaseException().GetType() + " :" + ex.GetBaseException().Message, "FMT spécifique",
                                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void FrmNFiness_Load(object sender, EventArgs e)
        {
            try
            {
                quateviaTextboxFiness.Text = _oTrtBD.RechBDDParamByNom("NumFiness");

                String a_NomDll = _oUtil._PathApplication + System.Configuration.ConfigurationManager.AppSettings["NomDllRechRef"];
                // The returned control replaces the field and must be a QUATEVIAComboBox, or the
                // cast throws.
                quateviaComboFormat =
                    (QUATEVIAComboBox)
                    _oUtil.LoadRefNewVersionFichSup(quateviaComboFormat, a_NomDll, "VersionSyntaxe", "IdFormat", "IdFormat",
                                                    null, false);
                // The selection is set only after the list is loaded, since SelectedValue is
                // matched against the loaded items.
                String sValeurParam = _oTrtBD.RechBDDParamByNom("VersionSyntaxe");
                quateviaComboFormat.SelectedValue = sValeurParam;

                // The version list comes from another library, named by the NomDll setting rather
                // than NomDllRechRef.
                a_NomDll = _oUtil._PathApplication + System.Configuration.ConfigurationManager.AppSettings["NomDll"];
                quateviaComboVersionSyntaxe =
                    (QUATEVIAComboBox)
                    _oUtil.LoadRefNewVersionFichSup(quateviaComboVersionSyntaxe, a_NomDll, "Version", "IdFormat", "IdFormat",
                                                    null, false);
                sValeurParam = _oTrtBD.RechBDDParamByNom("Version");
                quateviaComboVersionSyntaxe.SelectedValue = sValeurParam;

                // Any value but "1", including an empty one, falls back to fixed errors. Only the
                // chosen button is shown and enabled, so the mode cannot be switched here and
                // saving writes back 1/0 or 0/1 as loaded.
                if (_oTrtBD.RechBDDParamByNom("ChkOPErrorC") == "1")
                {
                    quateviaRadioButtonErrorC.Checked = true;
                    quateviaRadioButtonErrorC.Enabled = true;
                    quateviaRadioButtonErrorC.Visible = true;
                    quateviaRadioButtonErrorF.Checked = false;
                    quateviaRadioButtonErrorF.Enabled = false;
                    quateviaRadioButtonErrorF.Visible = false;
                }
                else
                {
                    quateviaRadioButtonErrorC.Checked = false;
                    quateviaRadioButtonErrorC.Enabled = false;
                    quateviaRadioButtonErrorC.Visible = false;
                    quateviaRadioButtonErrorF.Checked = true;
                    quateviaRadioButtonErrorF.Enabled = true;
                    quateviaRadioButtonErrorF.Visible = true;
                }
            }
            catch
            {
                throw;
            }
        }

        private void quateviaTextboxFiness_Validating(object sender, CancelEventArgs e)
        {
            TextBox a_Text = (TextBox) sender;
            // Accepts one or more ASCII letters or digits, so empty text fails. Cancel keeps focus
            // in the box until the text matches. The 9-character limit and upper casing come from
            // the designer settings.
            System.Text.RegularExpressions.Regex a_regex = new System.Text.RegularExpressions.Regex(@"^[a-zA-Z0-9]+$");
            if (a_regex.IsMatch(quateviaTextboxFiness.Text))
            {
            }

            else
            {
                MessageBox.Show(quateviaTextboxFiness, "Le Fichier is non Numérique.", "tessssstttt",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        #endregion
    }
}
