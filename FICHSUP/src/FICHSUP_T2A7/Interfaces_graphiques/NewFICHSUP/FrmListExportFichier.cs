/*
 * Exports the checked data files for one identifier, year and period, either as .txt.POP copies in
 * a chosen folder or as ePOP archives that can then be sent. The constructor takes shared paths
 * and database helpers from Util, and BUINIT then fills the combos, the identifier, the folders
 * and the file list. Each button runs ExpBNFichier. For every checked item it looks up the format
 * row, runs FormatageExport to write the fixed-width file and run database checks, validates the
 * result, and then copies or archives it. SSR, LISTE_FINESS and HAD_S51 files are packed into one
 * shared archive after the loop. The fields sMATRICULE, sANNEE and sPERIODE follow the controls
 * through event handlers and build every file name, sBaseCXLS is the report written throughout,
 * and MycheminEpop carries the archive paths that the ePOP button transmits.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ePOP;
using FICHSUP.BDD;
using FICHSUP.Fichiers;
using FICHSUP.Format;
using FICHSUP.metier;
using FICHSUP_T2A7.Classe;
using EpopBasket = Quatevia.ePOP3.Basket;
using EpopArchive = Quatevia.ePOP3.ePOPArchive;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    /// <summary>
    /// The form relies on quateviaButtonValider, quateviaButtonAnnuler, quateviaLabelTitre and
    /// toolTip1, which it does not declare and takes from FrmFS.
    /// </summary>
    public class FrmListExportFichier : QUATEVIADesign.FrmFS
    {
        #region declarations
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label label2;
        private Label label3;
        private Label label4;
        /// <summary>
        /// ChargerPeriode fills this combo with period labels, each carrying its period code as
        /// SelectedValue. The code goes into sPERIODE and file names, while the displayed text is
        /// what gets compared with "TEST".
        /// </summary>
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox LGCperiode;
        /// <summary>
        /// ChargerAnnee fills this combo, which shows and returns the same year value. That value
        /// is copied into sANNEE.
        /// </summary>
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox LGCannee;
        private RadioButton LGCradioMCO;
        private GroupBox groupBox1;
        /// <summary>
        /// Database access object taken from Util in BUINIT. The control queries in
        /// ExecuteControles and ExecuteControlesGlobaux run through it.
        /// </summary>
        private QUATEVIA.API.PP.UTILS.BD.AccesBD acces;
        
        /// <summary>
        /// Shared provider of the work and application paths, the database objects and the loaders
        /// for the file list.
        /// </summary>
        private Util MyClasseUtil;
        private string sPATH_APPLICATION;
        private string sPATH_TEMP;
        /// <summary>
        /// Folder where a timestamped copy of each archive's companion file is kept. It is always
        /// the current text of label9, recomputed before each export.
        /// </summary>
        private string sRepSave;
        private DatabaseProcessor myTrtBD;
        private FormatChecker MyFormatage;
        private CMetier MyMetier;
        private CFonctions MyFonctions;
        private CFichierText MyFichiers;
        /// <summary>
        /// Scratch value written by both name builders. It holds the three-character code of the
        /// last type named, or the type itself when the type is not mapped.
        /// </summary>
        private string sTYPE_EXPORT_PMSI;
        /// <summary>
        /// Period code from the period combo's SelectedValue, never its display text.
        /// </summary>
        private string sPERIODE;
        private string sANNEE;
        /// <summary>
        /// Full path of the text report that the control and log methods append to.
        /// ReinitRepertoires resets its folder before each export.
        /// </summary>
        private string sBaseCXLS;
        private string sProductName;
        public QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAButton quateviaButtonPOP;
        /// <summary>
        /// Identifier typed in LGCnomSauv. It starts every export and archive file name and is
        /// escaped before it goes into a query.
        /// </summary>
        private string sMATRICULE;
        private Label label1;
        /// <summary>
        /// Each item reads "NAME - label". The text before the first " - " is the template name
        /// that selects the format row, the query and the type code.
        /// </summary>
        private CheckedListBox CheckFichiers;
        private Label LGClabelSelFic;
        /// <summary>
        /// Mirrors the folder text between exports. Inside ExpBNFichier it is replaced by the full
        /// .txt path of the archive being built.
        /// </summary>
        private string PathFSDM;
        private Label label5;
        private Label label6;
        private Button LGCparcourirSauv;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox LGCnomSauv;
        /// <summary>
        /// Holds the output folder for generated files. Each export saves it to FSDM.INI, and
        /// BUINIT reads it back from there.
        /// </summary>
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox LGCPeriodeEtab;
        public QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAButton quateviaButtonExportTxt;
        private Label label8;
        private Label label9;
        /// <summary>
        /// Semicolon-separated list of the archive paths built by the last ePOP export. It is reset
        /// at the start of ExpBNFichier and read by LGCbuttonPOP_Click.
        /// </summary>
        private string MycheminEpop;
        private RadioButton LGCradioHAD;
        private Quatevia.ePOP3.EPOPClientConfiguration epopConfig;

        #endregion

        #region Initialisation
        // ---------------------------------------------------
        // Nom de la méthode : FrmListExportFichier
        // Description : Initialise les contrôles puis les paramètres de l'écran
        // ---------------------------------------------------
        public FrmListExportFichier()
        {
            epopConfig = null;
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();
                // An empty configuration is created here. LGCbuttonPOP_Click loads it from file
                // just before each send.
                epopConfig = new Quatevia.ePOP3.EPOPClientConfiguration();
                MyClasseUtil = new Util();
                // Both paths must be set before BUINIT, which builds every other path from them.
                sPATH_TEMP = MyClasseUtil._PathWorkApp;
                sPATH_APPLICATION = MyClasseUtil._PathApplication;
                // BUINIT runs before InitEvents because the tooltips copy the text BUINIT has just
                // put in the controls.
                BUINIT();
                InitEvents();
            }
            catch
            {
                // Any failure in the setup makes the constructor fail, so no half-built form is
                // returned.
                throw;
            }
        }
        #endregion

        // ---------------------------------------------------
        // Nom de la méthode : Dispose
        // Description : Libère les ressources à la fermeture de l'écran
        // ---------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Codes généré par le Concepteur Windows Form

        // ---------------------------------------------------
        // Nom de la méthode : InitializeComponent
        // Description : Création et placement des contrôles de l'écran
        // ---------------------------------------------------
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(
                typeof (FrmListExportFichier));
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            LGCannee = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
            LGCperiode = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
            LGCradioMCO = new RadioButton();
            groupBox1 = new GroupBox();
            LGCradioHAD = new RadioButton();
            quateviaButtonPOP = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAButton();
            label1 = new Label();
            CheckFichiers = new CheckedListBox();
            LGClabelSelFic = new Label();
            label5 = new Label();
            label6 = new Label();
            LGCPeriodeEtab = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox();
            LGCparcourirSauv = new Button();
            LGCnomSauv = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox();
            quateviaButtonExportTxt = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAButton();
            label8 = new Label();
            label9 = new Label();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // LGCbuttonValider
            // 
            quateviaButtonValider.Location = new Point(144, 408);
            quateviaButtonValider.Size = new Size(88, 32);
            quateviaButtonValider.TabIndex = 5;
            quateviaButtonValider.Text = @"&Valider";
            quateviaButtonValider.Click += LGCbuttonValider_Click;
            // 
            // LGCbuttonAnnuler
            // 
            quateviaButtonAnnuler.Location = new Point(352, 408);
            quateviaButtonAnnuler.Size = new Size(88, 32);
            quateviaButtonAnnuler.TabIndex = 6;
            quateviaButtonAnnuler.Click += LGCbuttonAnnuler_Click;
            // 
            // LGClabelTitre
            // 
            quateviaLabelTitre.Size = new Size(507, 24);
            // 
            // label2
            // 
            label2.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label2.Location = new Point(8, 25);
            label2.Name = "label2";
            label2.Size = new Size(64, 32);
            label2.TabIndex = 80;
            label2.Text = @"Type export :";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label3.Location = new Point(196, 29);
            label3.Name = "label3";
            label3.Size = new Size(56, 24);
            label3.TabIndex = 82;
            label3.Text = @"Période :";
            label3.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            label4.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label4.Location = new Point(8, 58);
            label4.Name = "label4";
            label4.Size = new Size(72, 32);
            label4.TabIndex = 84;
            label4.Text = @"Exercice :";
            label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LGCannee
            // 
            LGCannee.Font = new Font("Microsoft Sans Serif", 9.75F,
                                     FontStyle.Bold, GraphicsUnit.Point,
                                     ((byte) (0)));
            LGCannee.Location = new Point(80, 58);
            LGCannee.Name = "LGCannee";
            LGCannee.Size = new Size(96, 24);
            LGCannee.TabIndex = 2;
            LGCannee.Text = "LGCannee";
            // 
            // LGCperiode
            // 
            LGCperiode.Font = new Font("Microsoft Sans Serif", 9.75F,
                                       FontStyle.Bold, GraphicsUnit.Point,
                                       ((byte) (0)));
            LGCperiode.Location = new Point(258, 32);
            LGCperiode.Name = "LGCperiode";
            LGCperiode.Size = new Size(228, 24);
            LGCperiode.TabIndex = 1;
            LGCperiode.Text = "LGCperiode";
            // 
            // LGCradioMCO
            // 
            LGCradioMCO.Checked = true;
            LGCradioMCO.Font = new Font("Microsoft Sans Serif", 8.25F,
                                        FontStyle.Bold, GraphicsUnit.Point,
                                        ((byte) (0)));
            LGCradioMCO.Location = new Point(8, 24);
            LGCradioMCO.Name = "LGCradioMCO";
            LGCradioMCO.Size = new Size(104, 16);
            LGCradioMCO.TabIndex = 3;
            LGCradioMCO.TabStop = true;
            LGCradioMCO.Text = "MCO";
            LGCradioMCO.CheckedChanged += LGCradioMCO_CheckedChanged;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(LGCradioHAD);
            groupBox1.Controls.Add(LGCradioMCO);
            groupBox1.Font = new Font("Microsoft Sans Serif", 8.25F,
                                      FontStyle.Bold, GraphicsUnit.Point,
                                      ((byte) (0)));
            groupBox1.Location = new Point(16, 88);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(152, 56);
            groupBox1.TabIndex = 88;
            groupBox1.TabStop = false;
            groupBox1.Text = "Sélection du secteur :";
            // 
            // LGCradioHAD
            // 
            LGCradioHAD.Enabled = false;
            LGCradioHAD.Font = new Font("Microsoft Sans Serif", 8.25F,
                                        FontStyle.Bold, GraphicsUnit.Point,
                                        ((byte) (0)));
            LGCradioHAD.Location = new Point(8, 27);
            LGCradioHAD.Name = "LGCradioHAD";
            LGCradioHAD.Size = new Size(104, 16);
            LGCradioHAD.TabIndex = 3;
            LGCradioHAD.Text = "HAD";
            LGCradioHAD.CheckedChanged += LGCradioHAD_CheckedChanged;
            // 
            // quateviaButtonPOP
            // 
            quateviaButtonPOP.BackColor = Color.Beige;
            quateviaButtonPOP.FlatStyle = FlatStyle.Flat;
            quateviaButtonPOP.Font = new Font("Microsoft Sans Serif", 8F,
                                         FontStyle.Bold, GraphicsUnit.Point,
                                         ((byte) (0)));
            quateviaButtonPOP.ForeColor = Color.Navy;
            quateviaButtonPOP.Location = new Point(48, 408);
            quateviaButtonPOP.Name = "LGCbuttonPOP";
            quateviaButtonPOP.Size = new Size(88, 32);
            quateviaButtonPOP.TabIndex = 93;
            quateviaButtonPOP.Text = "&Envoyer ePOP";
            quateviaButtonPOP.UseVisualStyleBackColor = false;
            quateviaButtonPOP.Click += LGCbuttonPOP_Click;
            // 
            // label1
            // 
            label1.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   ((FontStyle) ((FontStyle.Bold | FontStyle.Underline))),
                                   GraphicsUnit.Point, ((byte) (0)));
            label1.ForeColor = Color.Blue;
            label1.Location = new Point(152, 384);
            label1.Name = "label1";
            label1.Size = new Size(100, 16);
            label1.TabIndex = 96;
            label1.Text = "Tout sélectionner";
            label1.Click += label1_Click;
            // 
            // CheckFichiers
            // 
            CheckFichiers.CheckOnClick = true;
            CheckFichiers.Font = new Font("Microsoft Sans Serif", 8.25F,
                                          FontStyle.Bold, GraphicsUnit.Point,
                                          ((byte) (0)));
            CheckFichiers.Location = new Point(16, 167);
            CheckFichiers.Name = "CheckFichiers";
            CheckFichiers.Size = new Size(470, 214);
            CheckFichiers.TabIndex = 94;
            // 
            // LGClabelSelFic
            // 
            LGClabelSelFic.Font = new Font("Microsoft Sans Serif", 8.25F,
                                           ((FontStyle)
                                            ((FontStyle.Bold | FontStyle.Underline))),
                                           GraphicsUnit.Point,
                                           ((byte) (0)));
            LGClabelSelFic.ForeColor = Color.Blue;
            LGClabelSelFic.Location = new Point(264, 384);
            LGClabelSelFic.Name = "LGClabelSelFic";
            LGClabelSelFic.Size = new Size(100, 16);
            LGClabelSelFic.TabIndex = 95;
            LGClabelSelFic.Text = "Tout désélectionner";
            LGClabelSelFic.Click += LGClabelSelFic_Click;
            // 
            // label5
            // 
            label5.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label5.Location = new Point(8, 56);
            label5.Name = "label5";
            label5.Size = new Size(72, 32);
            label5.TabIndex = 84;
            label5.Text = @"Exercice :";
            label5.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LGCPeriodeEtab
            // 
            LGCPeriodeEtab.Font = new Font("Microsoft Sans Serif", 9.75F,
                                           FontStyle.Bold, GraphicsUnit.Point,
                                           ((byte) (0)));
            LGCPeriodeEtab.Location = new Point(258, 64);
            LGCPeriodeEtab.Name = "LGCPeriodeEtab";
            LGCPeriodeEtab.Size = new Size(204, 22);
            LGCPeriodeEtab.TabIndex = 97;
            LGCPeriodeEtab.TextChanged += LGCPeriodeEtab_TextChanged;
            // 
            // label6
            // 
            label6.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label6.Location = new Point(196, 53);
            label6.Name = "label6";
            label6.Size = new Size(56, 32);
            label6.TabIndex = 82;
            label6.Text = @"Location :";
            label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LGCparcourirSauv
            // 
            LGCparcourirSauv.Font = new Font("Microsoft Sans Serif", 8.25F,
                                             FontStyle.Bold,
                                             GraphicsUnit.Point, ((byte) (0)));
            LGCparcourirSauv.Location = new Point(464, 63);
            LGCparcourirSauv.Name = "LGCparcourirSauv";
            LGCparcourirSauv.Size = new Size(24, 22);
            LGCparcourirSauv.TabIndex = 98;
            LGCparcourirSauv.Text = @"...";
            LGCparcourirSauv.Click += LGCparcourisSauv_Click;
            // 
            // LGCnomSauv
            // 
            LGCnomSauv.CharacterCasing = CharacterCasing.Upper;
            LGCnomSauv.Font = new Font("Microsoft Sans Serif", 9.75F,
                                       FontStyle.Bold, GraphicsUnit.Point,
                                       ((byte) (0)));
            LGCnomSauv.Location = new Point(80, 32);
            LGCnomSauv.MaxLength = 9;
            LGCnomSauv.Name = "LGCnomSauv";
            LGCnomSauv.Size = new Size(96, 22);
            LGCnomSauv.TabIndex = 0;
            LGCnomSauv.Text = "DEMO01236";
            LGCnomSauv.Validating += LGCnomSauv_Validating;
            // 
            // quateviaButtonExportTxt
            // 
            quateviaButtonExportTxt.BackColor = Color.Beige;
            quateviaButtonExportTxt.FlatStyle = FlatStyle.Flat;
            quateviaButtonExportTxt.Font = new Font("Microsoft Sans Serif", 8F,
                                               FontStyle.Bold,
                                               GraphicsUnit.Point, ((byte) (0)));
            quateviaButtonExportTxt.ForeColor = Color.Navy;
            quateviaButtonExportTxt.Location = new Point(248, 408);
            quateviaButtonExportTxt.Name = "LGCbuttonexportTXT";
            quateviaButtonExportTxt.Size = new Size(88, 32);
            quateviaButtonExportTxt.TabIndex = 93;
            quateviaButtonExportTxt.Text = "&Export au format TXT";
            quateviaButtonExportTxt.UseVisualStyleBackColor = false;
            quateviaButtonExportTxt.Click += LGCbuttonexportTXT_Click;
            // 
            // label8
            // 
            label8.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label8.Location = new Point(189, 88);
            label8.Name = "label8";
            label8.Size = new Size(63, 61);
            label8.TabIndex = 99;
            label8.Text = @"Fichiers d'export dans :";
            label8.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label9
            // 
            label9.Font = new Font("Microsoft Sans Serif", 8.25F,
                                   FontStyle.Bold, GraphicsUnit.Point,
                                   ((byte) (0)));
            label9.Location = new Point(258, 92);
            label9.Name = "label9";
            label9.Size = new Size(228, 57);
            label9.TabIndex = 99;
            label9.Text = @"Fichiers d'export dans :";
            label9.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // FrmListExportFichier
            // 
            AutoScaleBaseSize = new Size(5, 13);
            BackColor = Color.LightSkyBlue;
            ClientSize = new Size(507, 450);
            Controls.Add(label8);
            Controls.Add(LGCnomSauv);
            Controls.Add(LGCparcourirSauv);
            Controls.Add(label1);
            Controls.Add(label9);
            Controls.Add(CheckFichiers);
            Controls.Add(LGClabelSelFic);
            Controls.Add(quateviaButtonPOP);
            Controls.Add(groupBox1);
            Controls.Add(LGCannee);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(LGCperiode);
            Controls.Add(label5);
            Controls.Add(LGCPeriodeEtab);
            Controls.Add(label6);
            Controls.Add(quateviaButtonExportTxt);
            Icon = (Icon) (resources.GetObject("$this.Icon"));
            Location = new Point(520, 264);
            MaximumSize = new Size(523, 488);
            MinimumSize = new Size(488, 264);
            Name = "FrmListExportFichier";
            Controls.SetChildIndex(quateviaButtonExportTxt, 0);
            Controls.SetChildIndex(label6, 0);
            Controls.SetChildIndex(LGCPeriodeEtab, 0);
            Controls.SetChildIndex(label5, 0);
            Controls.SetChildIndex(LGCperiode, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(LGCannee, 0);
            Controls.SetChildIndex(groupBox1, 0);
            Controls.SetChildIndex(quateviaButtonPOP, 0);
            Controls.SetChildIndex(LGClabelSelFic, 0);
            Controls.SetChildIndex(CheckFichiers, 0);
            Controls.SetChildIndex(label9, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(LGCparcourirSauv, 0);
            Controls.SetChildIndex(LGCnomSauv, 0);
            Controls.SetChildIndex(label8, 0);
            Controls.SetChildIndex(quateviaLabelTitre, 0);
            Controls.SetChildIndex(quateviaButtonValider, 0);
            Controls.SetChildIndex(quateviaButtonAnnuler, 0);
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
        #region Boutons et Evenements

        /// <summary>
        /// Validate runs the ePOP export path but does not transmit anything, and it ignores
        /// whether the export succeeded.
        /// </summary>
        private void LGCbuttonValider_Click(object sender, EventArgs e)
        {
            ExpBNFichier(@"EPOP");
        }

        // ---------------------------------------------------
        // Nom de la méthode : BUINIT
        // Description : Initialise les objets de traitement et les valeurs de l'écran
        // ---------------------------------------------------
        private void BUINIT()
        {
            // Any exception here reaches the constructor, which rethrows it.
            try
            {
                myTrtBD = MyClasseUtil._oTrtBD;
                // DECLARATION et instanciation des variables de traitement
                MyFormatage = new FormatChecker();
                MyMetier = MyClasseUtil._oMet;
                MyFonctions = new CFonctions();
                MyFichiers = new CFichierText();

                acces = MyClasseUtil._oAccesBD;

                // Plain concatenation with no separator added, so the CTNMBASECXLS setting must
                // carry its own leading backslash.
                sBaseCXLS = sPATH_TEMP + ConfigurationManager.AppSettings["CTNMBASECXLS"];
                // For example, a product named ProductX at version 1.4 gives "ProductXv1.4". This
                // string heads the report and names the generating application in archives.
                sProductName = Application.ProductName + "v" + MyClasseUtil._Version;

                // récupération du matricule (numéro FINESS des Paramètres FINESS) qui nomme les fichiers et les archives
                LGCnomSauv.Text = myTrtBD.RechBDDParamByNom(@"NumFiness");

                // on teste si le fichier FSDM.INI existe, le cas échéant on récupère le chemin de retour
                var fichIni = new FileInfo(sPATH_TEMP + @"\FSDM.INI");
                // FSDM.INI in the work folder keeps the output folder chosen at the last export.
                // Without the file, the work folder itself is the default.
                if (fichIni.Exists)
                {
                    IniFile myIni = new IniFile(sPATH_TEMP + @"\FSDM.INI");
                    LGCPeriodeEtab.Text = myIni.IniReadValue(@"STC", @"CHEMIN_RETOUR_STC");
                    // lecture de la ligne ressemblant à : CHEMIN_RETOUR_STC=C:\
                } else
                {
                    LGCPeriodeEtab.Text = sPATH_TEMP;
                }

                // récupération du paramètre du répertoire de sauvegarde
                if (!Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde))
                {
                    // When the saved backup folder does not exist, archives go to a folder under
                    // the work path taken from CTBNMREPFICHSUPARCHIVE.
                    label9.Text = (sPATH_TEMP) + ConfigurationManager.AppSettings["CTBNMREPFICHSUPARCHIVE"]; // Export dans \Work\ZIP
                }
                else
                {
                    label9.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde;
                }
                // ExpBNFichier recomputes label9 and this field before every export, so a change
                // to the setting takes effect without reopening the form.
                sRepSave = label9.Text;

                // Chargement du combo de la période
                ChargerPeriode("LSTPERIODE");

                // chargement du combo de l'année
                ChargerAnnee();

                // sauvegarde des paramètres initiaux

                sMATRICULE = LGCnomSauv.Text;
                // Fails if the stored default period matches no item, since SelectedValue would
                // then be null. The catch below passes that failure on, so the form does not open.
                sPERIODE = LGCperiode.SelectedValue.ToString();
                // As with the period, a default year that matches no item leaves SelectedValue
                // null, and this call throws.
                sANNEE = LGCannee.SelectedValue.ToString();

                // Mise en place des événements de sélection
                LGCnomSauv.TextChanged += LGCnomSauv_TextChanged;
                // The handlers are attached only after the combos and the identifier have received
                // their defaults. The three fields are therefore copied by hand just above.
                LGCperiode.SelectedIndexChanged += LGCperiode_SelectedIndexChanged;
                LGCannee.SelectedIndexChanged += LGCannee_SelectedIndexChanged;

                // gestion du mode Export
                // suivant le mode d'envoie paramétré on affiche le secteur HAD ou le secteur MCO

                if (myTrtBD.RechBDDParamByNom(@"CTNMMODEEXPORTPMSI") == "1")
                {
                    // Mode "1" shows only the HAD sector. Checking HAD already raises
                    // LGCradioHAD_CheckedChanged, which loads the list, so the Clear stops the
                    // second load from doubling the items.
                    LGCradioHAD.Checked = true;
                    LGCradioHAD.Visible = true;
                    LGCradioHAD.Enabled = true;
                    CheckFichiers.Items.Clear();
                    MyClasseUtil.ChargementLstFicBHN(ref CheckFichiers);
                    LGCradioMCO.Checked = false;
                    LGCradioMCO.Visible = false;
                    LGCradioMCO.Enabled = false;
                }
                else
                {
                    // MCO is already checked in the designer, so setting it again raises no
                    // CheckedChanged. The MCO list must therefore be loaded explicitly here.
                    LGCradioMCO.Checked = true;
                    LGCradioMCO.Visible = true;
                    LGCradioMCO.Enabled = true;
                    LGCradioHAD.Checked = false;
                    LGCradioHAD.Visible = false;
                    LGCradioHAD.Enabled = false;
                    CheckFichiers.Items.Clear();
                    MyClasseUtil.ChargementLstFic(ref CheckFichiers, true);
                }
            }
            catch (Exception Ex)
            {
                // The error is passed on to the caller, which shows it, so the form does not open
                // partly initialised.
                Console.Write(Ex.Message);
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : CalculNomExtFic
        // Description : Calcule le nom du fichier d'export suivant son type
        // ---------------------------------------------------
        private string CalculNomExtFic(string Type_Exp)
        {
            // Builds the base name of an export file and, as a side effect, leaves the type code
            // in sTYPE_EXPORT_PMSI.
            try
            {
                string sExt;

                // Known types map to fixed codes, and any other type is used as its own code. For
                // example, MCOA gives A01 and HAD gives H01.
                switch (Type_Exp)
                {
                    case "MCOA":
                        sTYPE_EXPORT_PMSI = "A01";
                        break;
                    case "MCOB":
                        sTYPE_EXPORT_PMSI = "B01";
                        break;
                    case "MCOC":
                        sTYPE_EXPORT_PMSI = "C01";
                        break;
                    case "PSY":
                        sTYPE_EXPORT_PMSI = "F01";
                        break;
                    case "SSR":
                        sTYPE_EXPORT_PMSI = "G01";
                        break;
                    case "LISTE_FINESS":
                        sTYPE_EXPORT_PMSI = "J01";
                        break;
                    case "HAD":
                        sTYPE_EXPORT_PMSI = "H01";
                        break;
                    default:
                        sTYPE_EXPORT_PMSI = Type_Exp;
                        break;
                }
                // The check is on the displayed period text, not on its code. Identifier
                // ABC123456, year 2024, period code P3 and type MCOA give "ABC123456.2024.P3.A01".
                // A period shown as "TEST" gives "ABC123456.2024.A01".
                if (LGCperiode.Text == "TEST")
                    sExt = sMATRICULE + "." + sANNEE + "." + sTYPE_EXPORT_PMSI;
                else
                    sExt = sMATRICULE + "." + sANNEE + "." + sPERIODE + "." + sTYPE_EXPORT_PMSI;
                return sExt;
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : RAE_CalculNomExtFic
        // Description : Calcule le nom du fichier de retour suivant son type
        // ---------------------------------------------------
        private string RAE_CalculNomExtFic(string Type_Exp)
        {
            string sExt;

            // Same code table as CalculNomExtFic. It has to be kept in step with it.
            switch (Type_Exp)
            {
                case "MCOA":
                    sTYPE_EXPORT_PMSI = "A01";
                    break;
                case "MCOB":
                    sTYPE_EXPORT_PMSI = "B01";
                    break;
                case "MCOC":
                    sTYPE_EXPORT_PMSI = "C01";
                    break;
                case "PSY":
                    sTYPE_EXPORT_PMSI = "F01";
                    break;
                case "SSR":
                    sTYPE_EXPORT_PMSI = "G01";
                    break;
                case "LISTE_FINESS":
                    sTYPE_EXPORT_PMSI = "J01";
                    break;
                case "HAD":
                    sTYPE_EXPORT_PMSI = "H01";
                    break;
                default:
                    sTYPE_EXPORT_PMSI = Type_Exp;
                    break;
            }
            // Here the type code comes before the year, followed by a fixed suffix. For example,
            // ABC123456 with MCOA, 2024 and P3 gives "ABC123456.A01.2024.P3" plus that suffix.
            // ExpBNFichier uses this name for the companion file it copies to the backup folder.
            if (LGCperiode.Text == "TEST")
                sExt = sMATRICULE + "." + sTYPE_EXPORT_PMSI + "." + sANNEE + "[illisible]";
            else
                sExt = sMATRICULE + "." + sTYPE_EXPORT_PMSI + "." + sANNEE + "." + sPERIODE + "[illisible]";
            return sExt;
        }

        // ---------------------------------------------------
        // Nom de la méthode : RecupListDllEtExe
        // Description : Liste des exécutables et DLL de l'application
        // ---------------------------------------------------
        public string[] RecupListDllEtExe(string sPathApp)
        {
            // Returns a fixed list of application binaries whose signature goes into every
            // archive. If the folder is missing, it throws instead.
            if (Directory.Exists(sPathApp))
            {
                // The array holds exactly eight slots, one per assignment below. Adding a file
                // means growing the size too.
                var MyTabSTR = new string[8];
                int i = 0;
                MyTabSTR[i++] = sPathApp + @"\FichSup_T2A.exe";
                MyTabSTR[i++] = sPathApp + @"\RegrouperFichMono.exe";
                MyTabSTR[i++] = sPathApp + @"\FormatageFsup.exe";
                MyTabSTR[i++] = sPathApp + @"\Mono.exe";
                MyTabSTR[i++] = sPathApp + @"\FichSupUtils.dll";
                MyTabSTR[i++] = sPathApp + @"\RefFichSup.dll";
                MyTabSTR[i++] = sPathApp + @"\QuateviaUtils.dll";
                MyTabSTR[i] = sPathApp + @"\Microsoft.Office.Interop.Access.Dao.dll";
                return MyTabSTR;
            }
            else
                throw new Exception("Le répertoire de l'application '" + sPathApp + "' n'a pas pu être localisé.");
        }

        // ---------------------------------------------------
        // Nom de la méthode : RecupInfoCfg
        // Description : Lit le fichier de version et vérifie la présence des fichiers listés
        // ---------------------------------------------------
        private string[] RecupInfoCfg(out string sVersion,
                                      out string sPourcent)
        {
            // InfoCfg returns the files listed in the version file and sets the version and
            // percent. A null result means that file could not be read.
            string[] sPathDll = MyMetier.InfoCfg(sPATH_APPLICATION, out sVersion, out sPourcent,
                                                 sPATH_APPLICATION + ConfigurationManager.AppSettings["APP_FILE_CONFIG"]);

            if (sPathDll == null)
            {
                MessageBox.Show(@"Le fichier de version n'a pas pu être lu");
                return null;
            }
            // The first listed file that is missing hides the form, shows its path and returns
            // null. GenFichArchive and RAE_GenFich turn that null into an exception.
            for (int i = 0; i < sPathDll.Length; i++)
                if (!File.Exists(sPathDll[i]))
                {
                    Visible = false;
                    MessageBox.Show(@"L'application ne peut trouver le fichier '" + sPathDll[i] +
                                    @"' dans le répertoire de '" +
                                    @"'.\nVeuillez Relancer l'application ou la réinstaller.",
                                    @"ATTENTION");
                    return null;
                }
            return sPathDll;
        }

        // ---------------------------------------------------
        // Nom de la méthode : InitEvents
        // Description : Mise en place des infobulles
        // ---------------------------------------------------
        private void InitEvents()
        {
            // The tooltips copy the text the controls hold now. Afterwards they are refreshed only
            // by the period and year handlers and by the folder browser.
            try
            {
                toolTip1.SetToolTip(LGCperiode, LGCperiode.Text);
                toolTip1.SetToolTip(LGCannee, LGCannee.Text);
                toolTip1.SetToolTip(LGCPeriodeEtab, LGCPeriodeEtab.Text);
                toolTip1.SetToolTip(label9, label9.Text);
            }
            catch (Exception Ex)
            {
                // A tooltip failure is shown but does not stop the form from opening.
                MessageBox.Show(Ex.Message);
                return;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCperiode_SelectedIndexChanged
        // Description : modifie la variable de période et la tooltip
        // ---------------------------------------------------
        private void LGCperiode_SelectedIndexChanged(object sender,
                                                     EventArgs e)
        {
            toolTip1.SetToolTip(LGCperiode, LGCperiode.Text);
            // Stores the code behind the chosen label, which is what the file names use.
            sPERIODE = LGCperiode.SelectedValue.ToString();
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCannee_SelectedIndexChanged
        // Description : modifie la variable d'année et la tooltip
        // ---------------------------------------------------
        private void LGCannee_SelectedIndexChanged(object sender,
                                                   EventArgs e)
        {
            toolTip1.SetToolTip(LGCannee, LGCannee.Text);
            // Stores the chosen year, which is used in file names, queries and archives.
            sANNEE = LGCannee.SelectedValue.ToString();
        }

        // ---------------------------------------------------
        // Nom de la méthode : ChargementLstFic
        // Description : Chargement de la liste des fichiers
        // ---------------------------------------------------
        public void ChargementLstFic(ref QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox NomQUATEVIAComboBox,
                                     bool bSTC)
        {
            // bSTC chooses the configuration file. True reads the CTNMFICHIERINISUP file and false
            // reads the CTONMCONFIGMATRICSTC file, both under the application path.
            string sPathSup = sPATH_APPLICATION + ConfigurationManager.AppSettings["CTNMFICHIERINISUP"];
            string sPathSupStc = sPATH_APPLICATION + ConfigurationManager.AppSettings["CTONMCONFIGMATRICSTC"];
            string sNomValField = "LST_INFOS_FIC";
            string sNomAffField = "varFichSup";
            string sReq = @" ORDER BY STR_EXPORT_SUP ASC";
            try
            {
                // The parameter is passed by ref, so the caller's combo variable is replaced by
                // the object the loader returns.
                if (!bSTC)
                    NomQUATEVIAComboBox =
                        (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox)
                        MyClasseUtil.LoadRefNewVersionFichSup(NomQUATEVIAComboBox,
                                                              sPathSupStc,
                                                              sNomValField,
                                                              sNomAffField,
                                                              sReq, null, true);
                else
                    NomQUATEVIAComboBox =
                        (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox)
                        MyClasseUtil.LoadRefNewVersionFichSup(NomQUATEVIAComboBox,
                                                              sPathSup,
                                                              sNomValField,
                                                              sNomAffField,
                                                              sReq, null, true);

                // A null result from the loader becomes an exception, so the caller never receives
                // a null combo.
                if (NomQUATEVIAComboBox == null)
                {
                    throw new NullReferenceException(@"impossible de faire le LoadRefNewVersionFichSup : ");
                }
            }
            catch
            {
                throw;
            }
        } // ** Fin ChargementLstFic **

        // ---------------------------------------------------
        // Nom de la méthode : ChargerPeriode
        // Description : Charge la combo période
        // ---------------------------------------------------
        public void ChargerPeriode(string TypePeriode)
        {
            try
            {
                // Keeps only the periods whose code starts with TypePeriode. For example,
                // "LSTPERIODE" becomes LIKE 'LSTPERIODE%'. Quotes are doubled by EchapperSql, and
                // the combo returned replaces the field.
                LGCperiode =
                    (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox)
                    MyClasseUtil.LoadRefBDFichSup(LGCperiode, @"SELECT LIB_PERIODE,STR_SIGLE_PERIODE " +
                     @"FROM REL_PERIODE WHERE STR_SIGLE_PERIODE LIKE '" + EchapperSql(TypePeriode) +
                     @"%' ORDER BY STR_SIGLE_PERIODE ASC",
                     @"LIB_PERIODE",
                     @"STR_SIGLE_PERIODE");
                // The stored default period code is selected. If it matches no item, nothing is
                // selected.
                string sValeurDefaut = myTrtBD.RechBDDParamByNom(@"CTBNMPERIODESELECT");
                LGCperiode.SelectedValue = sValeurDefaut;
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : ChargerAnnee
        // Description : Charge la combo année pour tous les exports
        // ---------------------------------------------------
        public void ChargerAnnee()
        {
            try
            {
                // Lists the distinct values of the configuration rows whose file name starts with
                // FICHSUP_ANNEE. There is no ORDER BY, so the order is whatever the database
                // returns.
                LGCannee =
                    (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox)
                    MyClasseUtil.LoadRefBDFichSup(LGCannee, @"SELECT DISTINCT PARAM_VALUE FROM SOLID_CONF WHERE FILE_NAME " +
                     @"like 'FICHSUP_ANNEE%'",
                     @"PARAM_VALUE",
                     @"PARAM_VALUE");
                // The stored default year is selected by value in the same way as the period.
                string sValeurDefaut = myTrtBD.RechBDDParamByNom(@"CTBNMANNEESELECT");
                    // Récupération dans la base
                LGCannee.SelectedValue = sValeurDefaut;
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCradioMCO_CheckedChanged
        // Description : Recharge la liste des fichiers si on clique sur MCO
        // ---------------------------------------------------
        private void LGCradioMCO_CheckedChanged(object sender,
                                                EventArgs e)
        {
            // CheckedChanged also fires when MCO is unchecked, so the list is reloaded only on the
            // checking side. This lets the HAD handler own the list when HAD is chosen.
            if (LGCradioMCO.Checked)
            {
                CheckFichiers.Items.Clear();
                MyClasseUtil.ChargementLstFic(ref CheckFichiers, true);
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCbuttonAnnuler_Click
        // Description : Ferme l'écran
        // ---------------------------------------------------
        private void LGCbuttonAnnuler_Click(object sender,
                                            EventArgs e)
        {
            // Cancel disposes the form directly, which closes it.
            Dispose();
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCnomSauv_TextChanged
        // Description : Récupère le matricule d'export
        // ---------------------------------------------------
        private void LGCnomSauv_TextChanged(object sender,
                                            EventArgs e)
        {
            // Follows every keystroke, so the fields can hold an identifier that validation has
            // not yet accepted.
            sMATRICULE = LGCnomSauv.Text;
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCbuttonPOP_Click
        // Description : Génère les fichiers puis les transmet par ePOP
        // ---------------------------------------------------
        private void LGCbuttonPOP_Click(object sender,
                                        EventArgs e)
        {
            try
            {
                // Sends only after an export that returns true. ExpBNFichier also returns true
                // when files were produced with control errors.
                if (ExpBNFichier(@"EPOP"))
                {
                    if (epopConfig == null)
                    {
                        epopConfig = new Quatevia.ePOP3.EPOPClientConfiguration();
                    }
                    // The configuration built by the constructor is empty until it is loaded.
                    epopConfig.LoadFromFile();
                    // An empty list means no archive was built in this run, so nothing is sent.
                    if (MycheminEpop != "")
                    {
                        var myPanier = new EpopBasket("");
                        // Every path collected by ExpBNFichier is added to one basket and sent in
                        // a single transmission.
                        string[] lstFichiers = MycheminEpop.Split(';');
                        for (int i = 0; i < lstFichiers.Length; i++)
                            myPanier.AddFile(lstFichiers[i]);
                        // The signing step is called on the basket type, not on the instance.
                        EpopBasket.CalculateEpopSigning();
                        string login = string.Empty;
                        string password = string.Empty;
                        // The login dialog fills both values by ref, and they are stored in the
                        // configuration before the basket goes out.
                        Quatevia.ePOP3.UI.EPMSILoginForm.Identify(ref login, ref password);
                        epopConfig.EpmsiUser = login;
                        epopConfig.EpmsiPassword = password;
                        Quatevia.ePOP3.UI.ClientTransmitter.TransmitBasket(myPanier, epopConfig);
                    }
                }
            }
            catch (Exception Ex)
            {
                // Any failure while loading, signing or sending is shown as a warning and is not
                // rethrown.
                MessageBox.Show("Erreur lors de l'envoi ePOP." + Environment.NewLine + Ex.Message, "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                // These run on every path so the form is usable again after the login window or
                // the report viewer.
                Enabled = true;
                Cursor = Cursors.Default;
                Focus();
                BringToFront();
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : ExpEnvoiEpop
        // Description : Renseigne le fichier match_file_transfert.ini d'ePOP puis lance epmsi.exe
        // ---------------------------------------------------
        public bool ExpEnvoiEpop(string sNomTt,
                                 string sPathEpop)
        {
            // Writes match_generic under [STC] in match_file_transfert.ini in the ePOP folder,
            // then starts epmsi.exe there. The INI write is outside the try, so a failure there
            // propagates instead of returning false.
            var MyIniEpop = new IniFile(sPathEpop + @"\" + "match_file_transfert.ini");
            MyIniEpop.IniWriteValue(@"STC", @"match_generic", sNomTt);
            try
            {
                Process.Start((sPathEpop) + @"\" + "epmsi.exe");
                return true;
            }
            catch
            {
                // Only a failure to start the program reaches here, and the caller gets false.
                MessageBox.Show(@"Relancer ePOP avec le dossier ", @"Export", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : label1_Click
        // Description : Coche tous les fichiers
        // ---------------------------------------------------
        private void label1_Click(object sender,
                                  EventArgs e)
        {
            // Checks every item in the file list.
            for (int i = 0; i < CheckFichiers.Items.Count; i++)
            {
                CheckFichiers.SetItemChecked(i, true);
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGClabelSelFic_Click
        // Description : Décoche tous les fichiers
        // ---------------------------------------------------
        private void LGClabelSelFic_Click(object sender,
                                          EventArgs e)
        {
            // Unchecks every item in the file list.
            for (int i = 0; i < CheckFichiers.Items.Count; i++)
            {
                CheckFichiers.SetItemChecked(i, false);
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCPeriodeEtab_TextChanged
        // Description : Sauvegarde l'emplacement des fichiers d'export
        // ---------------------------------------------------
        private void LGCPeriodeEtab_TextChanged(object sender,
                                                EventArgs e)
        {
            // Keeps PathFSDM equal to the folder text until ExpBNFichier replaces it with a file
            // path.
            PathFSDM = LGCPeriodeEtab.Text;
        }

        // ---------------------------------------------------
        // Nom de la méthode : EchapperSql
        // Description : Double les apostrophes d'une valeur insérée dans une requête
        // ---------------------------------------------------
        private static string EchapperSql(string valeur)
        {
            // Doubles single quotes so a value can sit inside a quoted SQL literal. For example,
            // O'B becomes O''B. Null stays null.
            return valeur == null ? null : valeur.Replace("'", "''");
        }

        // ---------------------------------------------------
        // Nom de la méthode : ReinitRepertoires
        // Description : Réinitialise les répertoires de travail et retourne le répertoire des fichiers flat
        // ---------------------------------------------------
        private string ReinitRepertoires()
        {
            try
            {
                // The flat folder under the work path receives the temporary files and the XML
                // output of each export.
                string sPathLocation = sPATH_TEMP + ConfigurationManager.AppSettings["CTNMNOMREPFICHSUPFLAT"];
                MyFonctions.ReinitDir(sPathLocation);
                // Resets the report's folder, taken as everything before the last backslash. For
                // example, "C:\W\Rap\r.txt" gives "C:\W\Rap". The path needs at least one
                // backslash, or Substring throws.
                MyFonctions.ReinitDir(sBaseCXLS.Substring(0,
                                                          sBaseCXLS.LastIndexOf(
                                                              @"\")));
                return sPathLocation;
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : RechInfosFichier
        // Description : Recherche les informations de format d'un fichier
        // ---------------------------------------------------
        private DataRow RechInfosFichier(string sNomFichier)
        {
            try
            {
                // The format definitions are read from the CTNMFICHIERINISUP file under the work
                // path.
                string sPathIni = sPATH_TEMP +
                                  ConfigurationManager.AppSettings["CTNMFICHIERINISUP"];
                // The returned row gives ExpBNFichier its export mode in column 0, its archive
                // type in column 2 and its model key in column 3.
                return MyMetier.RechInfosFormat(sNomFichier, sPathIni,
                                                @"LST_INFOS_FIC", @"varFichSup");
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : CalculHorodatage
        // Description : Génération de la date au format ddMMyyyyHHmmss
        // ---------------------------------------------------
        private string CalculHorodatage()
        {
            var symboleDate = new[] { '/', ':' };
            // The time is read once, so the date and time parts come from the same instant.
            var dMaintenant = DateTime.Now;
            string[] tPartiesDate = dMaintenant.Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture).Split(symboleDate);
            // Builds ddMMyyyyHHmmss from the current time, for example "03052024143005". The date
            // is written with the invariant culture, whose separator is '/', and split on it.
            return tPartiesDate[0].PadLeft(2, '0') +
                   tPartiesDate[1].PadLeft(2, '0') +
                   tPartiesDate[2].PadLeft(4, '0') +
                   dMaintenant.Hour.ToString().PadLeft(2, '0') +
                   dMaintenant.Minute.ToString().PadLeft(2, '0') +
                   dMaintenant.Second.ToString().PadLeft(2, '0');
        }

        // ---------------------------------------------------
        // Nom de la méthode : ExpBNFichier
        // Description : Crée les fichiers "Matricule" + "Année" des fichiers cochés,
        //               les contrôle puis les copie en TXT ou les prépare pour ePOP
        // ---------------------------------------------------
        private bool ExpBNFichier(string Type_Export)
        {
            try
            {
                // A missing output folder falls back to the work folder before anything is
                // written.
                if (!Directory.Exists(LGCPeriodeEtab.Text))
                {
                    LGCPeriodeEtab.Text = sPATH_TEMP;
                }
                // The backup folder is chosen as in BUINIT, so a change to the saved setting
                // applies from the next export.
                if (!Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde))
                {
                    label9.Text = (sPATH_TEMP) + ConfigurationManager.AppSettings["CTBNMREPFICHSUPARCHIVE"]; // Export dans \Work\ZIP
                }
                else
                {
                    label9.Text = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireSauvegarde;
                }
                var ini = new IniFile(sPATH_TEMP + @"\FSDM.INI");
                // Saves the output folder to FSDM.INI, which BUINIT reads when the form opens
                // again.
                ini.IniWriteValue(@"STC", @"CHEMIN_RETOUR_STC", LGCPeriodeEtab.Text);

                sRepSave = label9.Text;

                // Column indexes into the format row. Column 0 becomes the archive comment, and
                // column 2 becomes the archive type.
                int sl_mode_export = 0;
                int sl_matrice = 2;
                // Cleared on each run so the ePOP button sends only this run's archives.
                MycheminEpop = "";
                int N_rapport;
                int t_ind_matri;
                int nbErreurs;
                // Collects the temporary files of the types that share one archive, joined with
                // ';'.
                string myEpop = "";
                // The finally block restores the cursor on every path.
                this.Cursor = Cursors.WaitCursor;
                string template_name;

                try
                {
                    // A FormatException here ends the export before any folder is reset or file
                    // written. Other exceptions go to the outer catch.
                    MyFormatage.VerifFmtFiness(MyClasseUtil._PathApplication, sMATRICULE, sANNEE);
                }
                catch (FormatException Ex)
                {
                    MessageBox.Show(@"Erreurs dans la sélection des périodes d'exports pour le fichier SAE." + Environment.NewLine + Ex.Message, @"Formatage", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // Clears the working folders and returns the flat folder used for temporary files.
                string sNRepModele = ReinitRepertoires();

                // variables génériques pour les traces
                string myBD = "";
                string sTypeFichier = "";
                string myRepCible = "";
                string DataName = "";

                #region Cartouche Trace

                // Writes the report header. The TEST variant is chosen by the displayed period
                // text.
                if (LGCperiode.Text == "TEST")
                    MyMetier.CartoucheTest(sBaseCXLS, sProductName, sMATRICULE, sPERIODE, sANNEE);
                else
                    MyMetier.Cartouche(sBaseCXLS, sProductName, sMATRICULE, sPERIODE, sANNEE);

                #endregion

                #region Boucle

                // Accumulates the result of each file. It stays empty only when every file was
                // written with no control result, and a "KO" in it marks a validation error.
                string process_param = "";

                for (int i = 0; i < CheckFichiers.CheckedItems.Count; i++)
                {
                    // For example, "MCOA - label" gives "MCOA". An item without " - " makes
                    // IndexOf return -1, Substring throws, and the outer catch stops the whole
                    // export.
                    template_name = CheckFichiers.CheckedItems[i].ToString();

                    template_name = template_name.Substring(0, template_name.IndexOf(" - ")); // substring avant le " - "

                    // The full item text goes to FormatageExport as the label in the report
                    // header.
                    myBD = CheckFichiers.CheckedItems[i].ToString();

                    sTypeFichier = template_name;

                    DataRow InfosFicSup = RechInfosFichier(template_name);

                    string modele = InfosFicSup.ItemArray[3].ToString();
                    if (template_name == "LISTE_FINESS")
                        modele = "HAD_S51";
                    // The model path is read from the setting named after the model key.
                    // LISTE_FINESS borrows the HAD_S51 model here, as FormatageExport does.
                    string sNRemplacePath = sPATH_TEMP + ConfigurationManager.AppSettings[modele];

                    // The folder is checked again for each file, so one that disappears mid-run
                    // falls back to the work folder.
                    if (!Directory.Exists(LGCPeriodeEtab.Text))
                    {
                        myRepCible = sPATH_TEMP;
                    }
                    else
                    {
                        myRepCible = LGCPeriodeEtab.Text;
                    }
                    // For example, folder "D:\Out" gives an archive path of
                    // "D:\Out\ABC123456.2024.P3.A01.txt". DataName uses the RAE layout in the same
                    // folder.
                    PathFSDM = myRepCible + @"\" + CalculNomExtFic(template_name) + ".txt";
                    DataName = myRepCible + @"\" + RAE_CalculNomExtFic(template_name) + ".txt";

                    // The temporary file has no extension. The same name with ".xml" is where
                    // FormatageExport writes its output.
                    string fichtempo = sNRepModele + @"\" + CalculNomExtFic(template_name);
                    string myRequete = fichtempo + ".xml";
                    // "0" means the query produced no lines, and that file is skipped entirely.
                    // Any other value is the control text, possibly empty, and is added to
                    // process_param.
                    string ResVal = FormatageExport(InfosFicSup, myRequete, myBD);
                    process_param = process_param + ResVal;
                    if (ResVal != @"0")
                    {
                        // Validates the XML output against the model and returns the report
                        // number, the matrix index and the error count. The XML is deleted right
                        // after.
                        MyFormatage.ControlValidFic(sPATH_APPLICATION, myRequete, sBaseCXLS + "CTNMCONFIGEXPORTPMSI", fichtempo, sNRemplacePath, out N_rapport,
                                                   out t_ind_matri,
                                                   out nbErreurs);
                        File.Delete(myRequete);
                        // On errors, the side report, named by appending the literal
                        // "CTNMCONFIGEXPORTPMSI" to sBaseCXLS, is merged into the main report and
                        // then deleted. The file is still copied or archived below.
                        if (nbErreurs > 0)
                        {
                            process_param = process_param + @"KO";
                            MyFonctions.CopieFicInFic(sBaseCXLS + "CTNMCONFIGEXPORTPMSI", sBaseCXLS, true);
                            MyMetier.EcritFichierLog(sPATH_APPLICATION, sProductName, sBaseCXLS, false, false, true, "" + Environment.NewLine);
                            MyFonctions.DeleteFile(sBaseCXLS + "CTNMCONFIGEXPORTPMSI");
                        }

                        #region COPIE

                        // File.Copy without overwrite throws when the target exists, so an earlier
                        // .txt.POP is removed first. The temporary file is deleted once copied.
                        if (Type_Export == @"TXT") // Export au format TXT
                        {
                            if (File.Exists(LGCPeriodeEtab.Text + @"\" + CalculNomExtFic(template_name) +
                                            ".txt.POP"))
                            {
                                File.Delete(LGCPeriodeEtab.Text + @"\" + CalculNomExtFic(template_name) +
                                            ".txt.POP");
                            }
                            File.Copy(fichtempo, LGCPeriodeEtab.Text + @"\" +
                                                 CalculNomExtFic(template_name) + ".txt.POP");
                            File.Delete(fichtempo);
                        }
                        // Export ePOP
                        else
                        {
                            // These types are not archived one by one. Their temporary files are
                            // gathered and packed into one archive after the loop.
                            if (sTypeFichier == @"SSR" || sTypeFichier == @"LISTE_FINESS" || sTypeFichier == @"HAD_S51" || sTypeFichier == @"LISTE_FINESS")
                            {
                                if (myEpop != "")
                                    myEpop = myEpop + @";";
                                myEpop = myEpop + fichtempo;
                            }
                            else
                            {
                                // Builds the archive at PathFSDM from the temporary file. The type
                                // comes from column 2 and the comment from column 0.
                                GenFichArchive(InfosFicSup.ItemArray[sl_matrice].ToString(), fichtempo, PathFSDM, InfosFicSup.ItemArray[sl_mode_export].ToString());
                                // Only when the backup folder has to be created, it is seeded with
                                // every file of the application's mono folder, skipping names
                                // already present.
                                if (!Directory.Exists(sRepSave))
                                {
                                    Directory.CreateDirectory(sRepSave);
                                    if (System.IO.Directory.Exists(sPATH_APPLICATION + @"\mono"))
                                    {
                                        string[] fichiers = System.IO.Directory.GetFiles(sPATH_APPLICATION + @"\mono");
                                        foreach (var s in fichiers)
                                        {
                                            if (!System.IO.File.Exists(System.IO.Path.Combine(sRepSave, System.IO.Path.GetFileName(s))))
                                                System.IO.File.Copy(s, System.IO.Path.Combine(sRepSave, System.IO.Path.GetFileName(s)));
                                        }
                                    }
                                }
                                // The basket holds the new archive and exports into the target
                                // folder.
                                var Myarc = new EpopBasket("");
                                Myarc.AddFile(PathFSDM);
                                Myarc.Export(myRepCible);
                                // DataName must exist in the target folder at this point, or the
                                // copy throws and the outer catch ends the export. The copy is
                                // stamped, for example "<RAE name>.POP.03052024143005.txt", and
                                // replaces any file of that name.
                                File.Copy(DataName, sRepSave + @"\" + RAE_CalculNomExtFic(template_name) + @".POP." + CalculHorodatage() + @".txt", true);
                                if (MycheminEpop != "")
                                    MycheminEpop = MycheminEpop + @";";
                                // Adds the archive path to the list the ePOP button sends.
                                MycheminEpop = MycheminEpop + PathFSDM;
                            }
                        }

                        #endregion
                    }
                }
                // The shared archive is named as a LISTE_FINESS file with the HAD_S51 comment. It
                // goes to the target folder of the last file in the loop.
                if (myEpop != "")
                {
                    PathFSDM = myRepCible + @"\" + CalculNomExtFic("LISTE_FINESS") + ".txt";
                    DataName = myRepCible + @"\" + RAE_CalculNomExtFic("LISTE_FINESS") + ".txt";
                    // Packs every gathered temporary file into one archive at PathFSDM.
                    RAE_GenFich("LISTE_FINESS", myEpop, PathFSDM, "HAD_S51");
                    var Myarc = new EpopBasket("");
                    Myarc.AddFile(PathFSDM);
                    Myarc.Export(myRepCible);
                    File.Copy(DataName, sRepSave + @"\" + RAE_CalculNomExtFic("LISTE_FINESS") + @".POP." + CalculHorodatage() + @".txt", true);
                    if (MycheminEpop != "")
                        MycheminEpop = MycheminEpop + @";";
                    MycheminEpop = MycheminEpop + PathFSDM;
                }
                #endregion

                #region Process Param

                // The report is opened with its associated program, and WaitForExit blocks the
                // form until that program closes. A program already running returns no process,
                // and there is nothing to wait for.
                if (process_param == "")
                {
                    // With no results at all, the report is only offered for viewing.
                    if (
                        MessageBox.Show(
                            "Les fichiers sont validés, voulez-vous visualiser votre rapport ?", "ATTENTION",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        Process.Start(sBaseCXLS)?.WaitForExit();
                }
                else
                {
                    string mess = "";
                    // "KO" comes from failed validation. Any other non-empty result comes from
                    // anomalies found by the control queries.
                    if (process_param.IndexOf("KO") != -1)
                    {
                        mess = @"Les fichiers ont été générés avec des erreurs suivant l'annexe " +
                               sPERIODE +
                               ", veuillez visualiser votre rapport s'il vous plait ? (Ce rapport sera mail" +
                               @"e si vous êtes en mode";
                        mess = mess + @"export).";
                    }
                    else
                        mess = "Les fichiers ont été générés avec des erreurs, voulez-vous visualiser votre rapport ?";

                    if (MessageBox.Show(mess, "ATTENTION", MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Warning) == DialogResult.Yes)
                        Process.Start(sBaseCXLS)?.WaitForExit();
                }
                #endregion

                // True even when files had errors. Only a format failure or an exception gives
                // false.
                return true;
            }
            catch (Exception Ex)
            {
                // Shows the innermost exception's type and message. Archives built before the
                // failure stay on disk and in MycheminEpop.
                MessageBox.Show(Ex.GetBaseException().GetType() + "[illisible]" + Ex.GetBaseException().Message, "Export");
                return false;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : FormatageExport
        // Description : Construit la requête d'export du fichier, exécute les contrôles
        //               et remplit le fichier à format fixe
        // ---------------------------------------------------
        private string FormatageExport(DataRow myRow,
                                       string nameOutFic,
                                       string sLigneFichier)
        {
            // Accumulates the text returned by the controls, or holds "0" when the query gives no
            // lines.
            string retour = "";
            string sNomTable = "[illisible]";
            // Declared outside the try so finally can close it.
            StreamWriter writer = null;
            try
            {
                string sCondition;
                string sRequete;
                string sLibelle = sLigneFichier;
                // The caller passes the full list item, so the template name is recomputed from it
                // and the whole item is kept as the label for the report header.
                string template_name = sLigneFichier.Substring(0, sLigneFichier.IndexOf(" - "));
                // Column 3 of the format row is the model key, which names the setting for the
                // model file.
                string modele = myRow.ItemArray[3].ToString();
                // Same rule as in ExpBNFichier: LISTE_FINESS borrows the HAD_S51 model path.
                if (template_name == "LISTE_FINESS")
                    modele = "HAD_S51";
                string sPathModele = sPATH_TEMP + ConfigurationManager.AppSettings[modele];
                // Escaped copies for the query text. The controls escape their own values again
                // from the fields.
                string sMatricule = EchapperSql(sMATRICULE);
                string sAnnee = EchapperSql(sANNEE);
                string sPeriode = EchapperSql(sPERIODE);
                // Types in this list, plus HAD_S51, get both the period-level and the numbered
                // controls before the file is filled.
                string[] lstTypesControles = new[]
                                             {
                                                 "[type illisible 1]", "[type illisible 2]", "[type illisible 3]",
                                                 "[type illisible 4]", "[type illisible 5]", "[type illisible 6]",
                                                 "MCOA", "MCOB", "MCOC", "PSY"
                                             };
                string[] lstTypesSecteur = new[] { "HAD_S51", "LISTE_FINESS", "SSR" };

                // The query text is built from fixed fragments, with the template name and the
                // escaped identifier, year and period spliced in. HAD and the other single-name
                // branch use a condition that leaves out the template name.
                if (MyFonctions.bCompListe(template_name, lstTypesControles))
                {
                    sCondition = "[illisible]" + template_name + "[illisible]" + sMatricule + "[illisible]" + template_name +
                                 "[illisible]" + sAnnee + "[illisible]" + template_name + "[illisible]" + sPeriode +
                                 "[illisible]" + template_name + "[illisible]";
                    sRequete = "[illisible]" + template_name + "[illisible]" + template_name + sCondition;
                }
                else if (template_name == "HAD")
                {
                    sCondition = "[illisible]" + sMatricule + "[illisible]" + sAnnee + "[illisible]" + sPeriode + "[illisible]";
                    sRequete = "[illisible]" + template_name + sCondition;
                }
                else if (template_name == "[type illisible 7]")
                {
                    sCondition = "[illisible]" + sMatricule + "[illisible]" + sAnnee + "[illisible]" + sPeriode + "[illisible]";
                    sRequete = "[illisible]" + template_name + sCondition;
                }
                else if (template_name == "HAD_S51")
                {
                    sCondition = "[illisible]" + template_name + "[illisible]" + sMatricule + "[illisible]" + template_name +
                                 "[illisible]" + sAnnee + "[illisible]" + template_name + "[illisible]" + sPeriode + "[illisible]";
                    sRequete = "[illisible]" + template_name + "[illisible]" + template_name + sCondition;
                }
                else if (MyFonctions.bCompListe(template_name, lstTypesSecteur) ||
                         template_name == "[type illisible 8]" ||
                         template_name == "[type illisible 9]")
                {
                    sCondition = "[illisible]" + template_name + "[illisible]" + sMatricule + "[illisible]" + template_name +
                                 "[illisible]" + sAnnee + "[illisible]" + template_name + "[illisible]" + sPeriode + "[illisible]";
                    sRequete = "[illisible]" + template_name + "[illisible]" + template_name + sCondition;
                }
                else
                {
                    sCondition = "[illisible]" + template_name + "[illisible]" + sMatricule + "[illisible]" + template_name +
                                 "[illisible]" + sAnnee + "[illisible]" + template_name + "[illisible]" + sPeriode +
                                 "[illisible]" + template_name + "[illisible]";
                    sRequete = "[illisible]" + template_name + "[illisible]" + template_name + sCondition;
                }

                // The model XML is read into a table that gives the field widths. A null table
                // becomes an exception naming the model path.
                DataTable dtModele = MyFormatage.ReadXmlToDatatable(sPathModele, sNomTable);
                if (dtModele == null)
                {
                    throw new NullReferenceException("[illisible]" + sPathModele);
                }
                int iIndex = 0;
                // Field widths come from the model table at index 0, and the fixed-width writer
                // pads each column to them.
                int[] lstTailles = myTrtBD.RecupListTailleChamps(dtModele, iIndex);
                // Overwrites any previous output. The writer is closed in finally, on every path.
                writer = new StreamWriter(nameOutFic, false);
                // The report header shows the full list item as the file label.
                string sEntete = "";
                sEntete = sEntete + "[illisible]" + Environment.NewLine;
                sEntete = sEntete + "[illisible]" + sLibelle + "[illisible]" + Environment.NewLine;
                sEntete = sEntete + "[illisible]" + Environment.NewLine;
                MyMetier.EcritFichierLog(sPATH_APPLICATION, sProductName, sBaseCXLS, false, false, true, sEntete);

                // Controls run before the file is filled, and their text is what ExpBNFichier
                // counts as an error.
                if (MyFonctions.bCompListe(template_name, lstTypesControles) || template_name == "HAD_S51")
                {
                    retour += ExecuteControlesGlobaux(template_name);
                    retour += ExecuteControles(template_name, sPERIODE);
                }
                // Writes each result row as one fixed-width line. The line count is left in nblig.
                MyFichiers.RemplirFichierFixe(sPATH_APPLICATION, writer, template_name, sRequete, lstTailles, 1);
                // An empty result replaces any control text with "0", so ExpBNFichier skips this
                // file without validating it.
                if (MyFichiers.nblig == 0)
                {
                    retour = "0";
                    MyMetier.EcritFichierLog(sPATH_APPLICATION, sProductName, sBaseCXLS, false, false, true, "[illisible]" + sPERIODE + "[illisible]" + template_name + "[illisible]" + Environment.NewLine);
                }
                else
                {
                    MyMetier.EcritFichierLog(sPATH_APPLICATION, sProductName, sBaseCXLS, false, false, true, "[illisible]" + sPERIODE + "[illisible]" + MyFichiers.nblig.ToString());
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
            return retour;
        }

        // ---------------------------------------------------
        // Nom de la méthode : ExecuteControles
        // Description : Exécute la requête de contrôle du fichier pour le numéro de période
        //               et trace les anomalies trouvées dans le rapport
        // ---------------------------------------------------
        private string ExecuteControles(string sType,
                                        string sPeriodeFin)
        {
            try
            {
                string sRequeteSel = "";
                string sRequeteAct = "";
                string sTrace;
                string sNumero;
                string sRequeteNum;
                string sActionNum;
                string sResultat;
                string sMatricule = EchapperSql(sMATRICULE);
                string sAnnee = EchapperSql(sANNEE);

                // Each known type has its own select and action query. An unknown type keeps empty
                // strings, and only the suffix below is added.
                switch (sType)
                {
                    case "HAD_S51": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "[type illisible 1]": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "[type illisible 2]": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "[type illisible 3]": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "[type illisible 4]": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "[type illisible 5]": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "[type illisible 6]": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "MCOA": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "MCOB": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "MCOC": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                    case "PSY": sRequeteSel = "[illisible]"; sRequeteAct = "[illisible]"; break;
                }
                // The identifier and year are spliced in, and the queries end in a LIKE on the
                // year followed by an ordering on the period code.
                sRequeteSel = sRequeteSel + "[illisible]" + sMatricule + "[illisible]" + sAnnee + @"%' ORDER BY STR_SIGLE_PERIODE ASC";
                sRequeteAct = sRequeteAct + "[illisible]" + sMatricule + "[illisible]" + sAnnee + @"%' ORDER BY STR_SIGLE_PERIODE ASC";
                sTrace = Environment.NewLine + "[illisible]" + Environment.NewLine;
                sTrace += "[illisible]";
                MyMetier.EcritFichierLog(sBaseCXLS, false, true, sTrace);
                sTrace = "";
                sResultat = "";

                // Convert.ToUInt16 needs a numeric period code. A non-numeric or negative value
                // throws, and the export stops. Example: "3" gives iNumPeriode 3, and "12" gives 12.
                int iNumPeriode = Convert.ToUInt16(sPeriodeFin);
                // Periods up to 9 get a "B" prefix and larger ones stay bare. For example, 3 gives
                // "B3", 12 gives "12", and 0 gives "B0".
                if (!(iNumPeriode > 9)) sNumero = "B" + iNumPeriode; else sNumero = iNumPeriode.ToString();
                // Two placeholders in each query are replaced, one by the plain number and one by
                // the prefixed number.
                sRequeteNum = sRequeteSel.Replace("[illisible]", iNumPeriode.ToString());
                sRequeteNum = sRequeteNum.Replace("[illisible]", sNumero);
                sActionNum = sRequeteAct.Replace("[illisible]", iNumPeriode.ToString());
                sActionNum = sActionNum.Replace("[illisible]", sNumero);
                // Rows returned here are the anomalies for this period number.
                DataTable dtRes = acces.doREQ_SEL_DT(sRequeteNum, "[illisible]");
                if (dtRes.Rows.Count != 0)
                {
                    MyMetier.EcritFichierLog(sBaseCXLS, false, true, "[illisible]" + sNumero + "[illisible]" + Environment.NewLine);
                    // Each row is logged from column 1 onward, joined with ';' and with the
                    // trailing ';' cut. For example, (x, a, b) gives "a;b". A row with only one
                    // column leaves an empty trace, and Substring then throws.
                    for (int i = 0; i < dtRes.Rows.Count; i++)
                    {
                        sTrace = "";
                        for (int j = 1; j < dtRes.Rows[i].ItemArray.Length; j++)
                            sTrace = sTrace + dtRes.Rows[i].ItemArray[j].ToString() + ";";
                        sTrace = sTrace.Substring(0, sTrace.Length - 1);
                        MyMetier.EcritFichierLog(sBaseCXLS, false, true, sTrace + Environment.NewLine);
                    }
                    // The action query runs once after all anomalies are logged.
                    acces.doREQ_ACT(sActionNum);
                    // Only the last row's text is returned, which is enough to make the result
                    // non-empty.
                    sResultat += sTrace;
                }
                else
                    MyMetier.EcritFichierLog(sBaseCXLS, false, true, "[illisible]" + sNumero + "[illisible]" + Environment.NewLine);

                // An empty result writes the closing line to the report.
                if (sResultat == "")
                {
                    MyMetier.EcritFichierLog(sBaseCXLS, false, true, sTrace + "[illisible]" + Environment.NewLine + Environment.NewLine);
                }
                return sResultat;
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : ExecuteControlesGlobaux
        // Description : Exécute les requêtes de contrôle du fichier pour la période
        //               et trace les anomalies trouvées dans le rapport
        // ---------------------------------------------------
        private string ExecuteControlesGlobaux(string sType)
        {
            try
            {
                string sRequeteSel = "";
                string sRequeteFin = "";
                string sRequeteAct2 = "";
                string sRequeteAct1 = "";
                DataTable dtRes;
                string sTrace;
                string sResultat;
                string sMatricule = EchapperSql(sMATRICULE);
                string sAnnee = EchapperSql(sANNEE);
                string sPeriode = EchapperSql(sPERIODE);

                // Each known type has a select query, two preparatory actions and a final action.
                switch (sType)
                {
                    case "HAD_S51": sRequeteSel = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; sRequeteFin = "[illisible]"; break;
                    case "[type illisible 1]": sRequeteSel = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; sRequeteFin = "[illisible]"; break;
                    case "[type illisible 2]": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "[type illisible 3]": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "[type illisible 4]": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "[type illisible 5]": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "[type illisible 6]": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "MCOA": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "MCOB": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "MCOC": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                    case "PSY": sRequeteSel = "[illisible]"; sRequeteFin = "[illisible]"; sRequeteAct1 = "[illisible]"; sRequeteAct2 = "[illisible]"; break;
                }
                // The identifier, year and period are spliced into three of the queries. The first
                // action is run exactly as chosen.
                sRequeteSel = sRequeteSel + "[illisible]" + sMatricule + "[illisible]" + sAnnee + "[illisible]" + sPeriode + @"%' ORDER BY STR_SIGLE_PERIODE ASC";
                sRequeteFin = sRequeteFin + "[illisible]" + sMatricule + "[illisible]" + sAnnee + "[illisible]" + sPeriode + @"%' ORDER BY STR_SIGLE_PERIODE ASC";
                sRequeteAct2 = sRequeteAct2 + "[illisible]" + sMatricule + "[illisible]" + sAnnee + "[illisible]" + sPeriode + @"%' ORDER BY STR_SIGLE_PERIODE ASC";
                // Both actions run before the select, and in this order, so the select sees their
                // changes.
                acces.doREQ_ACT(sRequeteAct1);
                acces.doREQ_ACT(sRequeteAct2);
                dtRes = acces.doREQ_SEL_DT(sRequeteSel, "[illisible]");
                sTrace = Environment.NewLine + "[illisible]" + Environment.NewLine;
                sTrace = sTrace + "[illisible]" + Environment.NewLine;
                sResultat = "";
                // No rows logs the clean-result line and returns an empty string.
                if (dtRes.Rows.Count == 0)
                    MyMetier.EcritFichierLog(sBaseCXLS, false, true, sTrace + "[illisible]" + Environment.NewLine);
                else
                {
                    sTrace = sTrace + "[illisible]" + Environment.NewLine;
                    for (int i = 0; i < dtRes.Rows.Count; i++)
                    {
                        // Unlike ExecuteControles, every column is kept here. For example, (a, b)
                        // gives "a;b" followed by a line break.
                        for (int j = 0; j < dtRes.Rows[i].ItemArray.Length; j++)
                            sTrace = sTrace + dtRes.Rows[i].ItemArray[j].ToString() + ";";
                        sTrace = sTrace.Substring(0, sTrace.Length - 1);
                        sTrace += Environment.NewLine;
                    }
                    MyMetier.EcritFichierLog(sBaseCXLS, false, true, sTrace);
                    // The final action runs only when anomalies were found.
                    acces.doREQ_ACT(sRequeteFin);
                    sResultat = sTrace;
                }
                return sResultat;
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : RAE_GenFich
        // Description : Construit l'archive ePOP regroupant plusieurs fichiers (séparés par ';')
        // ---------------------------------------------------
        private void RAE_GenFich(string lsNmTpChamp,
                                 string InFicOri,
                                 string OutFic,
                                 string sCommentaire)
        {
            // The input is a ';'-joined list of temporary files, and each one goes into the same
            // archive.
            string[] tabfic = InFicOri.Split(';');

            try
            {
                string sVersion;
                string sPourcent;

                #region recuperation liste des fichiers DLL et EXE

                // recup liste des DLLs et exe
                string[] ltabFich = RecupInfoCfg(out sVersion, out sPourcent);
                string sListeFic = Application.ProductName + "v" + sVersion;
                if (ltabFich == null)
                {
                    throw new NullReferenceException("La liste vide.");
                }
                string[] lstFich = RecupListDllEtExe(sPATH_APPLICATION);

                // The version-file list and the fixed binary list are concatenated. For example, 5
                // and 8 paths give 13.
                var ltabFichCpt = new string[ltabFich.Length + lstFich.Length];
                for (int i = 0; i < ltabFich.Length; i++)
                {
                    ltabFichCpt[i] = ltabFich[i];
                }

                for (int i = ltabFich.Length;
                     i < ltabFich.Length + lstFich.Length;
                     i++)
                {
                    ltabFichCpt[i] = lstFich[i - ltabFich.Length];
                }

                var cntrl = new Quatevia.ControlIntegrite.ControlIntegrite();
                // on calcule la signature des fichiers de l'application
                string Cal_SigApli = Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(ltabFichCpt);
                string sFiness = sMATRICULE;
                string sPeriode = sPERIODE;
                string sAnnee = sANNEE;

                var epop = new EpopArchive();
                foreach (string s in tabfic)
                    epop.ajoutFichier(s); // fichier quelconque
                epop.Annee = sAnnee;
                // MCO targets SORTIE, and any other sector targets RAE.
                if (LGCradioMCO.Checked)
                    epop.ApplicationCible = "SORTIE";
                else
                    epop.ApplicationCible = "RAE";
                epop.ApplicationGeneratrice = sListeFic;
                epop.ChampPMSI = "N";
                // The status follows the HAD radio button: TEST when it is checked,
                // TRANSM_SECURISE otherwise.
                if (LGCradioHAD.Checked)
                {
                    epop.Statut = @"TEST";
                }
                else
                {
                    epop.Statut = @"TRANSM_SECURISE";
                }
                epop.Finess = sFiness;
                epop.NbPartiesArchive = @"1";
                epop.NumeroArchive = @"B";
                // Splits the whole input string, folder included, on '.'. For example,
                // "C:\W\flat\ABC123456.2024.P3.G01" gives "P3" as the third piece. A dot in a
                // folder name shifts the pieces, and fewer than three pieces makes the index
                // throw.
                string[] versiongenere = InFicOri.Split('.');
                if (versiongenere[2] == "XYX")
                    epop.Periode = "XYX";
                else
                    epop.Periode = sPeriode;
                epop.SignatureApplicationGeneratrice = Cal_SigApli;
                epop.TypeArchive = lsNmTpChamp;
                // The archive ID is the signature of the data files followed by the archive type.
                epop.ArchiveID = Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(tabfic) + lsNmTpChamp;
                epop.DatafileName = "datafile";
                epop.Commentaire = sCommentaire;
                epop.ArchiveFilePath = OutFic;

                // Chemin d'export de ePOP
                string RepTmpePOP = sPATH_TEMP + ConfigurationManager.AppSettings["CTNMNOMREPFICHSUPMONO"] + @"\";
                if (!Directory.Exists(RepTmpePOP)) Directory.CreateDirectory(RepTmpePOP);
                epop.RepertoireTemporaire = RepTmpePOP;
                // The archive is built, then checked at OutFic, and the object is reset
                // afterwards.
                epop.construitArchive();
                epop.verifieArchive(OutFic);

                epop.razArchive();

                #endregion
            }
            catch(Exception Ex)
            {
                // Any failure reaches ExpBNFichier's catch, which shows it and stops the export.
                throw Ex;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : GenFichArchive
        // Description : Construit l'archive ePOP d'un fichier
        // ---------------------------------------------------
        private void GenFichArchive(string lsNmTpChamp,
                                    string InFicOri,
                                    string OutFic,
                                    string sCommentaire)
        {
            // Single-file version of RAE_GenFich, with the same fields and the same sequence of
            // steps.
            string[] tabfic = new[] { InFicOri };

            try
            {
                string sVersion;
                string sPourcent;

                #region recuperation liste des fichiers DLL et EXE

                // recup liste des DLLs et exe
                string[] ltabFich = RecupInfoCfg(out sVersion, out sPourcent);
                string sListeFic = Application.ProductName + "v" + sVersion;
                if (ltabFich == null)
                {
                    throw new NullReferenceException("La liste vide.");
                }
                string[] lstFich = RecupListDllEtExe(sPATH_APPLICATION);

                var ltabFichCpt = new string[ltabFich.Length + lstFich.Length];
                for (int i = 0; i < ltabFich.Length; i++)
                {
                    ltabFichCpt[i] = ltabFich[i];
                }

                for (int i = ltabFich.Length;
                     i < ltabFich.Length + lstFich.Length;
                     i++)
                {
                    ltabFichCpt[i] = lstFich[i - ltabFich.Length];
                }

                var cntrl = new Quatevia.ControlIntegrite.ControlIntegrite();
                // on calcule la signature des fichiers de l'application
                string Cal_SigApli = Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(ltabFichCpt);
                string sFiness = sMATRICULE;
                string sPeriode = sPERIODE;
                string sAnnee = sANNEE;

                var epop = new EpopArchive();
                // Only the one temporary file goes into this archive.
                epop.ajoutFichier(InFicOri); // fichier quelconque
                epop.Annee = sAnnee;
                if (LGCradioMCO.Checked)
                    epop.ApplicationCible = "SORTIE";
                else
                    epop.ApplicationCible = "RAE";
                epop.ApplicationGeneratrice = sListeFic;
                epop.ChampPMSI = "N";
                if (LGCradioHAD.Checked)
                {
                    epop.Statut = @"TEST";
                }
                else
                {
                    epop.Statut = @"TRANSM_SECURISE";
                }
                epop.Finess = sFiness;
                epop.NbPartiesArchive = @"1";
                epop.NumeroArchive = @"B";
                // Same period rule as in RAE_GenFich: "XYX" in the third dot-separated piece of
                // the path replaces the period.
                string[] versiongenere = InFicOri.Split('.');
                if (versiongenere[2] == "XYX")
                    epop.Periode = "XYX";
                else
                    epop.Periode = sPeriode;
                epop.SignatureApplicationGeneratrice = Cal_SigApli;
                epop.TypeArchive = lsNmTpChamp;
                // The ID signs just this file, followed by the type taken from column 2 of the
                // format row.
                epop.ArchiveID = Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(tabfic) + lsNmTpChamp;
                epop.DatafileName = "datafile";
                epop.Commentaire = sCommentaire;

                epop.ArchiveFilePath = OutFic;

                // Chemin d'export de ePOP
                string RepTmpePOP = sPATH_TEMP + ConfigurationManager.AppSettings["CTNMNOMREPFICHSUPMONO"] + @"\";
                if (!Directory.Exists(RepTmpePOP)) Directory.CreateDirectory(RepTmpePOP);
                epop.RepertoireTemporaire = RepTmpePOP;
                // Same build, check and reset sequence as in RAE_GenFich, writing to OutFic.
                epop.construitArchive();
                epop.verifieArchive(OutFic);

                epop.razArchive();

                #endregion
            }
            catch(Exception Ex)
            {
                throw Ex;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCnomSauv_Validating
        // Description : Contrôle le format du matricule saisi
        // ---------------------------------------------------
        private void LGCnomSauv_Validating(object sender,
                                           CancelEventArgs e)
        {
            var textBox = (TextBox) sender;
            // Accepts exactly nine letters or digits. For example, "ABC123456" passes and
            // "AB12345" fails. The box also forces upper case and holds at most nine characters.
            var rx = new Regex(@"^(([a-zA-Z0-9]{9})|([a-zA-Z]{2}[0-9]{7})|([a-zA-Z]{3}[0-9]{6}))$");
            if (!rx.IsMatch(LGCnomSauv.Text))
            {
                MessageBox.Show(LGCnomSauv,
                                "Le matricule année Contrôle est nécessaire pour valider l'export des données!",
                                "ATTENTION", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                // Cancelling keeps the focus in the box until a valid value is typed.
                e.Cancel = true;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCbuttonexportTXT_Click
        // Description : Export des fichiers au format TXT
        // ---------------------------------------------------
        private void LGCbuttonexportTXT_Click(object sender,
                                              EventArgs e)
        {
            // Runs the export in TXT mode, which copies files and builds no archive.
            ExpBNFichier(@"TXT");
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCparcourisSauv_Click
        // Description : Sélection du répertoire des fichiers d'export
        // ---------------------------------------------------
        private void LGCparcourisSauv_Click(object sender,
                                            EventArgs e)
        {
            try
            {
                var fbd = new FolderBrowserDialog();
                fbd.Description = "Sélectionner un emplacement pour le fichier Export.txt";
                fbd.RootFolder = Environment.SpecialFolder.Desktop;
                DialogResult result = fbd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Adding a backslash and cutting at the last one handles roots and folders
                    // alike. For example, "D:\Out" gives "D:\Out", and "C:\" stays "C:\".
                    string param = fbd.SelectedPath + @"\";
                    param = param.Substring(0, param.LastIndexOf(@"\"));
                    LGCPeriodeEtab.Text = param;
                    toolTip1.SetToolTip(LGCPeriodeEtab, LGCPeriodeEtab.Text);
                }
            }
            catch
            {
                throw;
            }
        }

        // ---------------------------------------------------
        // Nom de la méthode : LGCradioHAD_CheckedChanged
        // Description : Charge la liste des fichiers HAD si on clique sur HAD
        // ---------------------------------------------------
        private void LGCradioHAD_CheckedChanged(object sender,
                                                EventArgs e)
        {
            // Only the checking side reloads, and it uses the HAD list loader.
            if (LGCradioHAD.Checked)
            {
                CheckFichiers.Items.Clear();
                MyClasseUtil.ChargementLstFicBHN(ref CheckFichiers);
            }
        }

        #endregion
    }
}
