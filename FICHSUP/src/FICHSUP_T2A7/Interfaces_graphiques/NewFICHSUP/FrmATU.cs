namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    #region Directives
    using System;
    using System.Configuration;
    using System.Windows.Forms;
    using QUATEVIA.API.PP.UTILS.BD;
    using QUATEVIA.API.PP.UTILS.DESIGN;
    using FICHSUP_T2A7.Classe;
    using System.Data;

    #endregion

    /// <summary>
    /// Cette classe correspond à l'affichage pour la saisie "Activité hospitalière de transplantation intestinale" (ATU)
    /// </summary>
    public class Frmatu : FrmGeneric
    {
        #region Variables

        private System.ComponentModel.IContainer components = null;
        private Util _util;
        private string _pathApplication;
        /// <summary>
        /// Tableau des colonnes utilisées pour le filtre de la recherche
        /// </summary>
        private string[] listSQL = new string[] { "CodeUF", "AnneeSejour", "Periode", "NbSejourTransHorsHab", "NbActeChir" };
        private System.Windows.Forms.Label labelNombre;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel quateviaLabelPeriode;
        /// <summary>
        /// Tableau pour filtre de la ComboboxFiltre
        /// </summary>
        private string[] listLibellesFiltre = new string[] { "N° Administratif", "RUM", "Numéro", "Type Donneur", "Groupe Sanguin" };
        private FICHSUP.BDD.DatabaseProcessor oTrtBDFichSup;
        private string _mode;
        private string codeUF;
        private string numAdmin;
        private string _cheminFichier;
        private string anneeSejour;
        private string periode;
        private string mois;
        private string ghm;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre quateviaTextBoxNombre;
        private System.Windows.Forms.Label labelCode;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox quateviaTextBoxCode;
        /// <summary>
        /// Variable recevant la valeur de la colonne ID de ATU_Activité
        /// </summary>
        private string idAct;

        #endregion

        /// <summary>
        /// Constructeur de la classe
        /// </summary>
        public Frmatu()
        {
            try
            {
                InitializeComponent();

                _util = new Util();
                _pathApplication = _util._PathApplication;
                oTrtBDFichSup = _util._oTrtBD;

                // Column 3 of the format row read from the FicFormatPMSI file is kept in
                // _cheminFichier.
                System.Data.DataRow row = _util.RechInfosFormat("ATU_Activite", _util._PathApplication + ConfigurationManager.AppSettings["FicFormatPMSI"], "dicowin7", "FORMAT");
                _cheminFichier = row.ItemArray[3].ToString();

                // These parameter values prefill new entries. A grid click later overwrites them
                // with the clicked row's values.
                codeUF = oTrtBDFichSup.RechBDDParamByNom("CodeUF");
                anneeSejour = oTrtBDFichSup.RechBDDParamByNom("AnneeSejour");
                periode = oTrtBDFichSup.RechBDDParamByNom("Periode");
                mois = periode;

                // The combo box is bound to the TypeDonneur reference list. Its SelectedValue is
                // what gets saved.
                QUATEVIAComboBox = (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox)_util.LoadRefBDFichSup(QUATEVIAComboBox, "TypeDonneur", "SIGLE", "NATURE");

                InitPanel();
                RemplissageDataGridEx();
            }
            catch
            {
                // Failures during construction propagate to the caller instead of leaving a partly
                // initialised form.
                throw;
            }
        }

        /// <summary>
        /// Méthode permettant de remplir le datagridview "dataGridEx" avec les données de la table "ATU_Activite" de la base de
        /// données "dbFICHSUP"
        /// </summary>
        private void RemplissageDataGridEx()
        {
            try
            {
                // On change l'apparence de la souris pour indiquer le chargement en cours
                this.Cursor = Cursors.WaitCursor;

                // The first load shows every row, sorted by GHM, with no period filter.
                _sql = "SELECT [ID],[CodeUF],[MOIS],[AnneeSejour],[Periode],[NbSejourTransHorsHab],[NbActeChir],[GHM_BASE_INTIT],[GHM] FROM [ATU_Activite]"
                        + " ORDER BY ghm ;";

                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, "ATU_Activite");

                quateviaComboBoxFiltre.DataSource = this.listLibellesFiltre;
                RemplirDataGridView(dataGridEx, dsQUATEVIA, new string[] { "Edit", "Delete", "ID", "CodeUF", "MOIS", "AnneeSejour", "Periode", "NbSejourTransHorsHab", "NbActeChir", "GHM_BASE_INTIT", "GHM" },
                    new string[] { "Edit", "Delete", "", "N° Administratif", "Mois", "RUM", "Numéro", "Type Donneur", "Groupe Sanguin", "GHM de base", "GHM" });
                // The count is taken from the table just loaded, not from the grid's view.
                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count.ToString() + " Modif.";
            }
            catch (Exception ex)
            {
                // Load errors are reported through Util, and the cursor is still restored in the
                // finally block.
                _util.Exception(ex);
            }
            finally
            {
                // On remet l'apparence de la souris par défaut
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Méthode publique permettant de rafraichir le datagridview dataGridEx avec la dernière requête réalisée
        /// </summary>
        public void RefreshDG()
        {
            try
            {
                // On change l'apparence de la souris pour indiquer le chargement en cours
                this.Cursor = Cursors.WaitCursor;

                // This re-runs whatever _sql was built last, so F5 and saves repeat the current
                // filter, not the full list.
                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, "ATU_Activite");
                dataGridEx.DataSource = dsQUATEVIA.Tables[0].DefaultView;

                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count.ToString() + " Modif.";
            }
            catch (Exception ex)
            {
                _util.Exception(ex);
            }
            finally
            {
                // On remet l'apparence de la souris par défaut
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Evenement réalisant le SELECT permettant de remplir le datagridview dataGridEx en fonction des données recherchées
        /// saisies par l'utilisateur dans les champs " textBoxRecherche" et le choix de la combobox "quateviaComboBoxFiltre". Dans 
        /// le cas où ces deux champs ne sont pas renseignés le datagridview est rempli avec les données du mois visualisé.
        /// </summary>
        private void quateviaButtonRechercher_Click(object sender, EventArgs e)
        {
            try
            {
                // A search needs both a search text and a filter choice. Otherwise the grid shows
                // the viewed period.
                if (textBoxRecherche.Text != string.Empty && quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
                {
                    this._sql = "SELECT [ID],[CodeUF],[MOIS],[AnneeSejour],[Periode],[NbSejourTransHorsHab],[NbActeChir],[GHM_BASE_INTIT],[GHM]"
                                + " FROM  [dbFICHSUP].[DBO].[ATU_Activite] WHERE ";
                    // The filter index selects a column by position, so listSQL and listLibellesFiltre
                    // must keep the same length and order.
                    this._sql += listSQL[quateviaComboBoxFiltre.SelectedIndex];
                    // Single quotes are doubled so the text stays inside the SQL literal.
                    this._sql = this._sql + " LIKE '%" + textBoxRecherche.Text.Replace("'", "''") + "%'";
                }
                else
                {
                    this._sql = "SELECT [ID],[CodeUF],[MOIS],[AnneeSejour],[Periode],[NbSejourTransHorsHab],[NbActeChir],[GHM_BASE_INTIT],[GHM]"
                                + " FROM [ATU_Activite] WHERE [Periode] = '" + _PERIODEVISU + "'";
                }
                RefreshDG();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Evenement réalisant une la méthode quateviaButtonRechercher_Click qui réalise le SELECT permettant de remplir le datagridview
        /// dataGridEx en fonction des données recherchées saisies par l'utilisateur dans les champs " textBoxRecherche" et le choix de la
        /// combobox "quateviaComboBoxFiltre"  lorsque l'utilisateur appuyer sur la touche "ENTREE" du clavier. Dans le cas où 
        /// ces deux champs ne sont pas renseignés le datagridview est rempli avec les données du mois visualisé.
        /// </summary>
        private void textBoxRecherche_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter runs the same search as the button.
                this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Evenement réalisant l'action des boutons de la barre d'outil en fonction des attributs définis
        /// </summary>
        private void _toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Only the button tagged "New" is handled. Edit and delete start from grid clicks.
            if (e.Button.Tag.ToString() == "New")
            {
                this._mode = "Création";
                this.LibelleMode();
            }
        }

        /// <summary>
        /// Méthode permettant d'initialiser le contenu du panel de saisie
        /// </summary>
        private void LibelleMode()
        {
            if (this._mode == "Création")
            {
                this.quateviaButtonValider.Text = "Créer";
                this.QUATEVIATextbox.Text = "";
                this.quateviaTextBoxNombre.Text = "";
                // A new entry starts with the current codeUF in the code field.
                this.quateviaTextBoxCode.Text = this.codeUF;
            }
            else
            {
                this.quateviaButtonValider.Text = "Edit";
            }

            // Enabling the panel and showing both buttons together is undone by InitPanel.
            this.panel2.Enabled = true;
            this.quateviaButtonValider.Visible = true;
            this.quateviaButtonAnnuler.Visible = true;
            this.QUATEVIAComboBox.Focus();
        }

        /// <summary>
        /// Méthode permettant de rendre inactif et invisible certains composants de la fiche de saisie
        /// </summary>
        private void InitPanel()
        {
            // This hides the validate and cancel buttons as well as disabling input, so the form
            // starts and returns to a read-only state.
            panel2.Enabled = false;
            quateviaButtonValider.Visible = false;
            quateviaButtonAnnuler.Visible = false;
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frmatu));
            this.quateviaTextBoxNombre = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre();
            this.labelNombre = new System.Windows.Forms.Label();
            this.quateviaLabelPeriode = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.quateviaTextBoxCode = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextbox();
            this.labelCode = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panelDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // quateviaLabTitre
            // 
            this.quateviaLabTitre.Size = new System.Drawing.Size(792, 24);
            // 
            // quateviaComboBoxFiltre
            // 
            this.quateviaComboBoxFiltre.Location = new System.Drawing.Point(312, 1);
            this.quateviaComboBoxFiltre.Size = new System.Drawing.Size(160, 22);
            // 
            // quateviaButtonRechercher
            // 
            this.quateviaButtonRechercher.Location = new System.Drawing.Point(558, 2);
            this.quateviaButtonRechercher.Click += new System.EventHandler(this.quateviaButtonRechercher_Click);
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Location = new System.Drawing.Point(176, 128);
            this.quateviaButtonValider.TabIndex = 4;
            this.quateviaButtonValider.Click += new System.EventHandler(this.quateviaButtonValider_Click);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Location = new System.Drawing.Point(280, 128);
            this.quateviaButtonAnnuler.TabIndex = 5;
            this.quateviaButtonAnnuler.TabStop = false;
            this.quateviaButtonAnnuler.Click += new System.EventHandler(this.quateviaButtonAnnuler_Click);
            // 
            // QUATEVIATextbox
            // 
            this.QUATEVIATextbox.Location = new System.Drawing.Point(136, 102);
            this.QUATEVIATextbox.MaxLength = 6;
            this.QUATEVIATextbox.Size = new System.Drawing.Size(96, 20);
            this.QUATEVIATextbox.TabIndex = 2;
            // 
            // QUATEVIAComboBox
            // 
            this.QUATEVIAComboBox.BackColor = System.Drawing.Color.Aqua;
            this.QUATEVIAComboBox.Location = new System.Drawing.Point(137, 44);
            this.QUATEVIAComboBox.Size = new System.Drawing.Size(223, 22);
            this.QUATEVIAComboBox.TabIndex = 0;
            // 
            // imageListSupp
            // 
            this.imageListSupp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSupp.ImageStream")));
            this.imageListSupp.Images.SetKeyName(0, "");
            // 
            // imageListModif
            // 
            this.imageListModif.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListModif.ImageStream")));
            this.imageListModif.Images.SetKeyName(0, "");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 44);
            this.label1.Size = new System.Drawing.Size(112, 20);
            this.label1.Text = "Groupe Sanguin";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(24, 94);
            this.label2.Size = new System.Drawing.Size(95, 32);
            this.label2.Text = "GHM :";
            // 
            // textBoxRecherche
            // 
            this.textBoxRecherche.Location = new System.Drawing.Point(480, 2);
            this.textBoxRecherche.MaxLength = 20;
            this.textBoxRecherche.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRecherche_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 555);
            this.panel1.Size = new System.Drawing.Size(792, 27);
            // 
            // quateviaLabelNbResultats
            // 
            this.quateviaLabelNbResultats.Location = new System.Drawing.Point(648, 6);
            // 
            // panelDataGrid
            // 
            this.panelDataGrid.Location = new System.Drawing.Point(5, 232);
            this.panelDataGrid.Size = new System.Drawing.Size(780, 320);
            // 
            // _toolBar1
            // 
            this._toolBar1.Size = new System.Drawing.Size(168, 42);
            this._toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolBar1_ButtonClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.quateviaLabelPeriode);
            this.panel2.Controls.Add(this.quateviaTextBoxNombre);
            this.panel2.Controls.Add(this.labelNombre);
            this.panel2.Controls.Add(this.quateviaTextBoxCode);
            this.panel2.Controls.Add(this.labelCode);
            this.panel2.Size = new System.Drawing.Size(780, 160);
            this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.labelCode, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaTextBoxCode, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
            this.panel2.Controls.SetChildIndex(this.label2, 0);
            this.panel2.Controls.SetChildIndex(this.label1, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.panel2.Controls.SetChildIndex(this.labelNombre, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaTextBoxNombre, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaLabelPeriode, 0);
            // 
            // dataGridEx
            // 
            this.dataGridEx.Size = new System.Drawing.Size(776, 316);
            this.dataGridEx.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridEx_CellClick);
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.Location = new System.Drawing.Point(515, 43);
            this.cmbPeriode.SelectedIndexChanged += new System.EventHandler(this.cmbPeriode_SelectedIndexChanged_1);
            // 
            // labelPeriode
            // 
            this.labelPeriode.Location = new System.Drawing.Point(463, 48);
            // 
            // quateviaCBPeriodeVisu
            // 
            this.quateviaCBPeriodeVisu.Location = new System.Drawing.Point(168, 0);
            this.quateviaCBPeriodeVisu.Text = "";
            this.quateviaCBPeriodeVisu.SelectedIndexChanged += new System.EventHandler(this.comboPeriodeSelectedIndexChanged);
            // 
            // labelPeriodeVisu
            // 
            this.labelPeriodeVisu.Location = new System.Drawing.Point(112, 0);
            // 
            // quateviaTextBoxNombre
            // 
            this.quateviaTextBoxNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextBoxNombre.Location = new System.Drawing.Point(137, 72);
            this.quateviaTextBoxNombre.MaxLength = 6;
            this.quateviaTextBoxNombre.Name = "quateviaTextBoxNombre";
            this.quateviaTextBoxNombre.Size = new System.Drawing.Size(95, 20);
            this.quateviaTextBoxNombre.TabIndex = 1;
            // 
            // labelNombre
            // 
            this.labelNombre.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNombre.Location = new System.Drawing.Point(24, 64);
            this.labelNombre.Name = "labelNombre";
            this.labelNombre.Size = new System.Drawing.Size(104, 32);
            this.labelNombre.TabIndex = 93;
            this.labelNombre.Text = "GHM de base :";
            this.labelNombre.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // quateviaLabelPeriode
            // 
            this.quateviaLabelPeriode.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelPeriode.ForeColor = System.Drawing.Color.Navy;
            this.quateviaLabelPeriode.Location = new System.Drawing.Point(0, 0);
            this.quateviaLabelPeriode.Name = "quateviaLabelPeriode";
            this.quateviaLabelPeriode.Size = new System.Drawing.Size(656, 40);
            this.quateviaLabelPeriode.TabIndex = 95;
            this.quateviaLabelPeriode.Text = "Visualisation du RSS de Greffe d'intestin";
            this.quateviaLabelPeriode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // quateviaTextBoxCode
            // 
            this.quateviaTextBoxCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextBoxCode.Location = new System.Drawing.Point(515, 79);
            this.quateviaTextBoxCode.MaxLength = 9;
            this.quateviaTextBoxCode.Name = "quateviaTextBoxCode";
            this.quateviaTextBoxCode.Size = new System.Drawing.Size(120, 20);
            this.quateviaTextBoxCode.TabIndex = 3;
            // 
            // labelCode
            // 
            this.labelCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCode.Location = new System.Drawing.Point(365, 72);
            this.labelCode.Name = "labelCode";
            this.labelCode.Size = new System.Drawing.Size(146, 40);
            this.labelCode.TabIndex = 93;
            this.labelCode.Text = "Type Donneur :";
            this.labelCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Frmatu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(792, 581);
            this.Name = "Frmatu";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frmatu_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Evenement déclanchant la sauvegarde de l'activité saisie manuellement dans la fiche de saisie "ATU - Activité"
        /// </summary>
        private void quateviaButtonValider_Click(object sender, EventArgs e)
        {
            // Nothing is validated or written unless quateviaTextBoxCode holds a single digit.
            if (this.TestDupli())
            {
                // Values pair by position with the names on the next line: the combo value is
                // tested against NbActeChir and the code text against NbSejourTransHorsHab, the
                // same columns they are saved into.
                string[] _testUnicite = new string[] { this.QUATEVIAComboBox.SelectedValue.ToString(), this.quateviaTextBoxCode.Text };
                string[] _testUniciteNom = new string[] { "NbActeChir", "NbSejourTransHorsHab" };
                string _table = "ATU_Activite";
                string _pathBase = _util._PathApplication + ConfigurationManager.AppSettings[_cheminFichier];
                // The self-joins limit the uniqueness check to rows whose AnneeSejour and Periode
                // equal the current fields.
                string _sqlUnicite = "SELECT A.* FROM " + _table + " A INNER JOIN " + _table + " B ON A.ID = B.ID AND B.AnneeSejour = '" + this.anneeSejour
                              + "' INNER JOIN " + _table + " C ON A.ID = C.ID AND C.Periode = '" + this.periode + "'";

                string _message = "Attention : le type d'activité que vous souhaitez créer présente la/les information(s) suivante(s) :";

                try
                {
                    // SaisieValide and TestUnicite run before any write. If either throws, the
                    // insert or update is skipped and the base exception message is shown below.
                    this._util.SaisieValide(_pathBase, this.Stockagevariable());

                    if (this._mode == "Création")
                    {
                        // In creation the message is passed in this argument; in modification
                        // idAct takes its place.
                        this._util.TestUnicite(_testUniciteNom, _testUnicite, _table, " WHERE ", _sqlUnicite, _message);
                        AccesBD.do_REQ_AJOUT("ATU_Activite", new string[] { "CodeUF",
                                                                              "MOIS",
                                                                              "AnneeSejour",
                                                                              "Periode",
                                                                              "NbSejourTransHorsHab",
                                                                              "NbActeChir",
                                                                              "GHM",
                                                                              "GHM_BASE_INTIT"
                                                                            }, new string[] {this.codeUF,
                                                                                             this.mois,
                                                                                             this.anneeSejour,
                                                                                             this.periode,
                                                                                             this.quateviaTextBoxCode.Text,
                                                                                             this.QUATEVIAComboBox.SelectedValue.ToString(),
                                                                                             this.QUATEVIATextbox.Text,
                                                                                             this.quateviaTextBoxNombre.Text
                                                                                             });

                        // After a creation the panel stays open with cleared fields, ready for the
                        // next entry. After a modification InitPanel closes it.
                        this.LibelleMode();
                        this.RefreshDG();
                    }
                    else
                    {
                        this._util.TestUnicite(_testUniciteNom, _testUnicite, _table, " WHERE ", _sqlUnicite, this.idAct);
                        // Only the row with this ID is updated. CodeUF, MOIS and AnneeSejour keep
                        // their stored values, and Periode comes from cmbPeriode rather than the
                        // periode field.
                        AccesBD.do_REQ_MODIFICATION(_table, 
                                                            new string[] { "ID" }, 
                                                            new string[] { this.idAct },
                                                            new string[] { "Periode",
                                                                           "NbSejourTransHorsHab",
                                                                           "NbActeChir",
                                                                           "GHM",
                                                                           "GHM_BASE_INTIT"
                                                                          },
                                                            new string[] { this.cmbPeriode.SelectedValue.ToString(),
                                                                           this.quateviaTextBoxCode.Text,
                                                                           this.QUATEVIAComboBox.SelectedValue.ToString(),
                                                                           this.QUATEVIATextbox.Text,
                                                                           this.quateviaTextBoxNombre.Text
                                                                          });

                        InitPanel();
                        this.RefreshDG();
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show("Saisie impossible : " + Environment.NewLine + ex.GetBaseException().Message, "Erreur",
                                                                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Méthode réalisant la fusion des données de la fiche de saisie "ATU - Activité" au format attendu
        /// pour le contrôle de la saisie
        /// </summary>
        /// <returns>Retourne la fusion des données saisies dans la fiche de saisie "ATU - Activité"</returns>
        private string Stockagevariable()
        {
            string _stockage = "";
            // The result is fixed width: 9+3+4+2 header characters, then 9, 6, 6 and 6, for 45 in
            // all. For example, codeUF "123" becomes "123" followed by six spaces. PadLeft and
            // PadRight never truncate, so a longer value pushes every later field to the right.
            // The text boxes' MaxLength values of 9, 6 and 6 keep their fields within width.
            _stockage = _stockage + this.codeUF.PadRight(9) + this._cheminFichier.PadRight(3) + this.anneeSejour.PadRight(4) + this.periode.PadRight(2);
            // Numeric fields are right-aligned with PadLeft; codes are left-aligned with PadRight.
            _stockage += this.quateviaTextBoxCode.Text.PadLeft(9);
            _stockage += this.QUATEVIAComboBox.SelectedValue.ToString().PadRight(6);
            _stockage += this.QUATEVIATextbox.Text.PadLeft(6);
            _stockage += this.quateviaTextBoxNombre.Text.PadLeft(6);
            return _stockage;
        }

        /// <summary>
        /// Evenement réalisant l'action du bouton "Annuler" et qui rend incative l'affichage des divers composants du
        /// panel contenant la fiche de saisie
        /// </summary>
        private void quateviaButtonAnnuler_Click(object sender, EventArgs e)
        {
            this.InitPanel();
        }

        /// <summary>
        /// Evenement permettant qu'en fonction des données de la combobox relative à la période du mois visualisé qui vont
        /// dans le libellé du label "quateviaLabelPeriode"
        /// </summary>
        private void cmbPeriode_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            this.periode = cmbPeriode.SelectedValue.ToString();
            // The label is rebuilt from the fields as they stand, so ghm stays as set by the last
            // grid click.
            this.quateviaLabelPeriode.Text = "Visualisation du RSS de Greffe d'intestin à " + this.codeUF + " du " + this.anneeSejour + "/" + this.periode + " (" + this.ghm + ")";
        }

        /// <summary>
        /// Evenement permettant de gérer les raccourcis claviers en fonction des touches utilisatrices des Fonctions (touche F1 à F12),
        /// de la touche "Ctrl" (Control), etc... 
        /// </summary>
        private void Frmatu_KeyDown(object sender, KeyEventArgs e)
        {
            // Fonction réalisée lors de la combinaison de touches "Ctrl" et "N"
            if (e.Control && e.KeyCode == Keys.N)
            {
                // Ctrl+N goes through the toolbar handler so it behaves exactly like the New
                // button.
                _toolBar1_ButtonClick(_toolBar1, new ToolBarButtonClickEventArgs(toolBarButtonNouveau));
            }

            // Fonction réalisée lors de la combinaison de touches "Ctrl" et "S"
            if (e.Control && e.KeyCode == Keys.S && this.panel2.Enabled)
            {
                // Ctrl+S takes the same validation and save path as the validate button, only
                // while the edit panel is open.
                quateviaButtonValider_Click(this, EventArgs.Empty);
            }

            // Fonction réalisée lors de la combinaison de touches "F5"
            if (e.KeyCode == Keys.F5)
            {
                // F5 repeats the last query built.
                this.RefreshDG();
            }
        }

        /// <summary>
        /// Méthode permettant de vérifier que la valeur saisie dans le champ de saisie "quateviaTextBoxCode"
        /// ne contient bien que des caractères numériques
        /// </summary>
        private bool TestDupli()
        {
            // Matches exactly one digit from 0 to 9. An empty field or "10" is rejected.
            System.Text.RegularExpressions.Regex regexNbHebdo = new System.Text.RegularExpressions.Regex(@"^([0-9]{1})$");

            if (regexNbHebdo.IsMatch(quateviaTextBoxCode.Text))
                return true;
            else
            {
                System.Windows.Forms.MessageBox.Show(this.quateviaTextBoxCode, "La valeur saisie dans la zone de saisie " +
                "du nombre de jours composant une semaine doit être numérique (minimum : 0 ; maximum : 9)\n" +
                "Veuillez la corriger s'il vous plaît."
                    , "Mauvaise saisie", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
        }

        /// <summary>
        /// Evénement lancé en sélectionnant un élément de la combobox de période du mois à visualiser et
        /// relançant la méthode lié au bouton rechercher de la saisie pour le remplissage du datagridview
        /// </summary>
        private void comboPeriodeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the viewed period runs a search. With an empty search text this reloads the
            // grid for that period.
            this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Evénement en cliquant sur une ligne du datagridview dataGridEx permettant de remplir les divers champs de
        /// la fiche de saisie "ATU - Activité" avec les données y correspondant
        /// </summary>
        private void dataGridEx_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string _valeurEnTete = string.Empty;

                // A click on the header row or on a row header (index -1) leaves _valeurEnTete
                // empty, so the switch reaches default and only closes the panel.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    this.dataGridEx.Select();

                    // Cells of Boolean type (the Edit and Delete columns) return their column
                    // tooltip as the action key; any other cell returns its value, which falls to
                    // the default branch and closes the entry panel.
                    if (this.dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == "Boolean")
                        _valeurEnTete = this.dataGridEx.Rows[ e.RowIndex ].Cells[ e.ColumnIndex ].OwningColumn.ToolTipText;
                    else
                        _valeurEnTete = this.dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                    // Numéro automatique et invisible associé à chaque ligne du tableau dataGridEx
                    this.idAct = this.dataGridEx.Rows[e.RowIndex].Cells[ 2 ].Value.ToString();

                    // These indexes follow the column order given to RemplirDataGridView in
                    // RemplissageDataGridEx: 2 ID, 3 CodeUF, 4 MOIS, 5 AnneeSejour, 6 Periode, 7
                    // NbSejourTransHorsHab, 8 NbActeChir, 9 GHM_BASE_INTIT, 10 GHM. Reordering
                    // that list shifts every read here.
                    this.codeUF = this.dataGridEx.Rows[e.RowIndex].Cells[ 3 ].Value.ToString();
                    this.numAdmin = this.dataGridEx.Rows[e.RowIndex].Cells[ 7 ].Value.ToString();
                    // The MOIS cell is kept in mois, which the insert then reuses as the MOIS value.
                    this.mois = this.dataGridEx.Rows[e.RowIndex].Cells[ 4 ].Value.ToString();
                    // Année visualisée
                    this.anneeSejour = this.dataGridEx.Rows[e.RowIndex].Cells[ 5 ].Value.ToString();
                    // Mois visualisé
                    this.periode = this.dataGridEx.Rows[e.RowIndex].Cells[ 6 ].Value.ToString();
                    this.ghm = this.dataGridEx.Rows[e.RowIndex].Cells[ 8 ].Value.ToString();

                    this.QUATEVIATextbox.Text = this.dataGridEx.Rows[e.RowIndex].Cells[ 10 ].Value.ToString();
                    this.quateviaTextBoxNombre.Text = this.dataGridEx.Rows[e.RowIndex].Cells[ 9 ].Value.ToString();
                    this.quateviaTextBoxCode.Text = this.numAdmin;
                    // The combo box value comes from the NbActeChir cell (index 8), the same
                    // column the save writes the combo value back into.
                    this.QUATEVIAComboBox.SelectedValue = this.ghm;

                    this.quateviaLabelPeriode.Text = "Visualisation du RSS de Greffe d'intestin à " + this.codeUF + " du " + this.anneeSejour + "/" + this.periode + " (" + this.ghm + ")";
                    // If the value differs, setting it raises cmbPeriode_SelectedIndexChanged_1,
                    // which overwrites periode and rebuilds the label from the fields set above.
                    this.cmbPeriode.SelectedValue = this.periode;
                }

                switch (_valeurEnTete)
                {
                    case "Edit":
                        this._mode = "Modification";
                        this.LibelleMode();
                        break;

                    case "Delete":
                        if (System.Windows.Forms.MessageBox.Show("Voulez-vous supprimer cette ligne ?", "Suppression", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            // The delete is keyed on ID alone, taken from the hidden column of the
                            // clicked row.
                            AccesBD.do_REQ_SUPPRESSION("ATU_Activite", new string[] { "ID" }, new string[] { this.idAct });
                            this.InitPanel();
                            this.RefreshDG();
                        }

                        break;

                    default:
                        this.InitPanel();
                        break;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
