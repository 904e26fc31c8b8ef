/*
 * Lists, adds, edits and deletes rows of the urc table (FINESS, TYPFIC, ANNEE, PERIODE, CODECCAM,
 * NBTOT) in a data grid on a form built on FrmGenerique. The constructor reads the context
 * parameters, fills the CCAM code combos, locks the edit panel and runs the first query, which is
 * joined to Config. A click on a grid cell copies that row into the shared context fields and the
 * edit form, and the Modifier and Supprimer cells then open entry mode or delete the row. Saving
 * builds a fixed-width line in Concat, checks it and CODECCAM uniqueness, then inserts or updates.
 * Every refresh reruns whatever query _sql last received.
 */
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS.DESIGN;
using FICHSUP.BDD;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.XPath;
using FICHSUP_T2A7.Classe;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    public class Frmurc : FrmGenerique
    {
        /// <summary>
        /// Search column expressions, indexed in parallel with _LibColonne, which is what the
        /// filter combo shows; the combo's SelectedIndex picks the entry here, so both arrays must
        /// keep the same order and length.
        /// </summary>
        private string[] _CodeColonne;
        private IContainer components;
        private Util U;
        private string _PathApplication;
        private QUATEVIALabel quateviaLabelInfo;
        private DatabaseProcessor _oTrBD;
        private string[] _LibColonne;
        /// <summary>
        /// Either "Ajout" (toolbar N or Ctrl+N) or "Modif" (grid Modifier cell); it chooses the
        /// button text in ModeSaisie and insert versus update on save.
        /// </summary>
        private string _Mode;
        /// <summary>
        /// These context fields start from the database parameters in the constructor, but each
        /// grid click overwrites them with the clicked row, so a later add uses that row's FINESS,
        /// TYPFIC, ANNEE and PERIODE.
        /// </summary>
        private string _FINESS;
        private string _TYPFIC;
        private string _ANNEE;
        private string _PERIODE;
        /// <summary>
        /// Set only by a grid click, so the info label shows empty parentheses until a row is
        /// clicked.
        /// </summary>
        private string _CODECCAM;
        public QUATEVIATextboxNombre QUATEVIATextboxActivite;
        private Label label4;
        private QUATEVIAComboBox quateviaComboBoxCode;
        /// <summary>
        /// Record number of the last clicked row, used as the key for delete and update.
        /// </summary>
        private string _NOBS;

        public Frmurc()
        {
            this._CodeColonne = new string[] { "a.FINESS", "a.ANNEE", "a.PERIODE", "a.CODECCAM" };
            this._LibColonne = new string[] { "N°Finess", "Année", "Période", "Code acte CCAM" };
            try
            {
                this.InitializeComponent();
                this.U = new Util();
                this._PathApplication = this.U._PathApplication;
                this._oTrBD = this.U._oTrtBD;
                // The format row for "urc" is read from the list file named by the RefLstFicNonSTC
                // setting, and its fourth item becomes the file type stored with new rows and used
                // in Concat.
                DataRow row = this.U.RechInfosFormat("urc", this.U._PathApplication + ConfigurationSettings.AppSettings["RefLstFicNonSTC"], "fichier", "extension");
                this._TYPFIC = row.ItemArray[3].ToString();
                this._FINESS = this._oTrBD.RechBDDParamByNom("FINESS");
                this._ANNEE = this._oTrBD.RechBDDParamByNom("ANNEE");
                this._PERIODE = this._oTrBD.RechBDDParamByNom("PERIODE");
                // Both code combos are filled from ref_ccam on CODE and LIBELLE; the label combo's
                // SelectedValue later supplies the 8-character code part.
                this.U.Load2ComboBox(ref this.quateviaComboBoxCode, ref this.QUATEVIAComboBox, "Select CODE,LIBELLE  from  ref_ccam ", "CODE", "LIBELLE");
                // The edit panel starts locked, before the grid is filled.
                this.ModeNonSaisie();
                this.afficher();
            }
            catch
            {
                throw;
            }
        }

        private void afficher()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The join keeps only rows matching Config's FINESS, ANNEE and PERIODE; the text
                // stays in _sql so RefreshDG reruns it.
                this._sql = "SELECT a.NOBS,a.FINESS,a.TYPFIC,a.ANNEE,a.PERIODE,a.CODECCAM,a.NBTOT FROM urc AS a,Config AS b WHERE a.FINESS = b.FINESS AND a.PERIODE=b.PERIODE AND a.ANNEE=b.ANNEE ORDER BY a.[NOBS] DESC";
                this.dsQUATEVIA = AccesBD.do_REQ_SEL_DS(this._sql, "aldSET");
                this.quateviaComboBoxFiltre.DataSource = this._LibColonne;
                // Keys and headers are parallel lists; the two action columns come first, so data
                // columns run from index 2 (NOBS) to 8 (NBTOT), the indexes read in Formulaire and
                // dataGridEx_MouseUp.
                this.RemplirDataGrid(this.dataGridEx, this.dsQUATEVIA, "Modifier|Supprimer|NOBS|FINESS|TYPFIC|ANNEE|PERIODE|CODECCAM|NBTOT".Split(new char[] { '|' }), "Modifier|Supprimer|N°Enregistrement|N°Finess|Type fichier|Année|Période|Code acte CCAM|Nb total réalisé".Split(new char[] { '|' }));
                this.U.AjoutColumn(this.dsQUATEVIA, 0, "Modifier", "Modifier");
                this.U.AjoutColumn(this.dsQUATEVIA, 1, "Supprimer", "Supprimer");
                this.U.DataGridColumnAutoResize(ref this.dataGridEx, 2);
                this.quateviaLabelNbResultats.Text = this.dsQUATEVIA.Tables[0].Rows.Count.ToString() + " enregistrements";
                this.Formulaire();
            }
            catch (Exception exception)
            {
                this.U.Exception(exception);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void Formulaire()
        {
            // CurrentRowIndex is -1 when the grid has no current row, so the fields are cleared
            // instead of read.
            if (this.dataGridEx.CurrentRowIndex == -1)
            {
                this.QUATEVIATextbox.Text = "";
                this.QUATEVIAComboBox.Text = "";
            }
            else
            {
                this.QUATEVIATextbox.Text = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 8].ToString();
                // CODECCAM holds an 8-character code followed by a 1-character activity; for
                // example a value "AAAA0001" + "2" gives "AAAA0001" to the combo and "2" to the
                // activity box. A value shorter than nine characters makes Substring throw.
                this.QUATEVIAComboBox.SelectedValue = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 7].ToString().Substring(0, 8);
                this.QUATEVIATextboxActivite.Text = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 7].ToString().Substring(8, 1);
            }
            // The label shows the context fields, which may come from the last clicked row rather
            // than the configuration.
            this.quateviaLabelInfo.Text = "N°Finess = (" + this._FINESS + "), Année = (" + this._ANNEE + "), Période = (" + this._PERIODE + ")\r\n Code acte CCAM = (" + this._CODECCAM + ")";
        }

        public void RefreshDG()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // This reruns whatever _sql holds, the initial query or the last search, so
                // refreshing after a save or delete keeps the current filter.
                this.dsQUATEVIA = AccesBD.do_REQ_SEL_DS(this._sql, "aldSET");
                // Rebinding the view directly keeps the column styles set by RemplirDataGrid in
                // afficher.
                this.dataGridEx.DataSource = this.dsQUATEVIA.Tables[0].DefaultView;
                this.U.AjoutColumn(this.dsQUATEVIA, 0, "Modifier", "Modifier");
                this.U.AjoutColumn(this.dsQUATEVIA, 1, "Supprimer", "Supprimer");
                this.U.DataGridColumnAutoResize(ref this.dataGridEx, 2);
                this.quateviaLabelNbResultats.Text = this.dsQUATEVIA.Tables[0].Rows.Count.ToString() + " enregistrements";
            }
            catch (Exception exception)
            {
                this.U.Exception(exception);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void quateviaButtonRechercher_Click(object sender, EventArgs e)
        {
            try
            {
                // Searching needs both a text and a filter column; otherwise the period-based list
                // is used.
                if ((this.textBoxRecherche.Text != string.Empty) && (this.quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty))
                {
                    this._sql = "Select a.NOBS,a.FINESS,a.TYPFIC,a.ANNEE,a.PERIODE,a.CODECCAM,a.NBTOT FROM urc AS a WHERE ";
                    // The filter index picks the column, for example index 3, "Code acte CCAM",
                    // gives "a.CODECCAM like '%text%'"; this query has no Config join, so any
                    // FINESS, year or period can match.
                    this._sql = this._sql + this._CodeColonne[this.quateviaComboBoxFiltre.SelectedIndex];
                    // Single quotes are doubled so the text stays inside the SQL literal, for
                    // example O'B becomes O''B.
                    this._sql = this._sql + "  like '%" + this.textBoxRecherche.Text.Replace("'", "''") + "%' ORDER BY a.[NOBS] DESC ";
                }
                else
                {
                    // The fallback lists Config's FINESS and year, with periods up to the one
                    // chosen in the view period combo.
                    this._sql = "SELECT a.NOBS,a.FINESS,a.TYPFIC,a.ANNEE,a.PERIODE,a.CODECCAM,a.NBTOT FROM urc a,Config b WHERE a.FINESS = b.FINESS AND a.PERIODE<='" + this._PERIODEVISU + "' AND a.ANNEE=b.ANNEE ORDER BY a.[NOBS] DESC";
                }
                this.RefreshDG();
            }
            catch
            {
                throw;
            }
        }

        private void textBoxRecherche_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
            }
        }

        private void dataGridEx_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Point point = new Point(e.X, e.Y);
                DataGrid.HitTestInfo hitTest = this.dataGridEx.HitTest(point);
                // Only cell hits act; clicks on headers or empty grid space are ignored.
                if (hitTest.Type == DataGrid.HitTestType.Cell)
                {
                    this.dataGridEx.Select(hitTest.Row);
                    // Columns 2 to 7 follow the order set in afficher; copying them here makes the
                    // clicked row the context for the form, the label and the next save.
                    this._NOBS = this.dataGridEx[hitTest.Row, 2].ToString();
                    this._FINESS = this.dataGridEx[hitTest.Row, 3].ToString();
                    this._TYPFIC = this.dataGridEx[hitTest.Row, 4].ToString();
                    this._ANNEE = this.dataGridEx[hitTest.Row, 5].ToString();
                    this._PERIODE = this.dataGridEx[hitTest.Row, 6].ToString();
                    this._CODECCAM = this.dataGridEx[hitTest.Row, 7].ToString();
                    this.Formulaire();
                    // Setting the period combo may raise cmbPeriode_SelectedIndexChanged, which
                    // reads _PERIODE back from the combo.
                    this.cmbPeriode.SelectedValue = this._PERIODE;
                    // The action columns display the words "Modifier" and "Supprimer", so the
                    // clicked cell's text selects the action.
                    string cellValue = this.dataGridEx[hitTest.Row, hitTest.Column].ToString();
                    if (cellValue == "Modifier")
                    {
                        this._Mode = "Modif";
                        this.ModeSaisie();
                    }
                    else if (cellValue == "Supprimer")
                    {
                        if (MessageBox.Show("Vous allez supprimer ce code. Voulez vous continuer ?", "Suppression du code urc", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            AccesBD.do_REQ_SUPPRESSION("urc", new string[] { "NOBS" }, new string[] { this._NOBS });
                            this.ModeNonSaisie();
                            this.RefreshDG();
                        }
                    }
                    else
                    {
                        // A click on any data cell closes entry mode.
                        this.ModeNonSaisie();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void _toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The button tagged "N" starts an addition; Ctrl+N reaches this same path.
            if (e.Button.Tag.ToString() == "N")
            {
                this._Mode = "Ajout";
                this.ModeSaisie();
            }
        }

        private void ModeSaisie()
        {
            if (this._Mode == "Ajout")
            {
                this.quateviaButtonValider.Text = "Ajouter";
                // An addition clears only the count; the code and activity keep the values of the
                // last selected row.
                this.QUATEVIATextbox.Text = "";
            }
            else
            {
                this.quateviaButtonValider.Text = "Modifier";
            }
            // Enabling panel2 also marks entry mode for the Ctrl+S shortcut.
            this.panel2.Enabled = true;
            this.quateviaButtonValider.Visible = true;
            this.quateviaButtonAnnuler.Visible = true;
            this.quateviaComboBoxCode.Focus();
        }

        private void ModeNonSaisie()
        {
            this.panel2.Enabled = false;
            this.quateviaButtonValider.Visible = false;
            this.quateviaButtonAnnuler.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the handlers that drive the form: grid MouseUp, search button
        /// and Enter key, toolbar, both period combos, Valider and Annuler, activity Validating and
        /// the form's KeyDown. Many controls set up here belong to FrmGenerique.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Frmurc));
            this.quateviaLabelInfo = new QUATEVIALabel();
            this.QUATEVIATextboxActivite = new QUATEVIATextboxNombre();
            this.label4 = new Label();
            this.quateviaComboBoxCode = new QUATEVIAComboBox();
            ((ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panelDataGrid.SuspendLayout();
            ((ISupportInitialize)(this.dataGridEx)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.Location = new Point(528, 72);
            this.cmbPeriode.Name = "cmbPeriode";
            this.cmbPeriode.Size = new Size(120, 22);
            this.cmbPeriode.SelectedIndexChanged += new EventHandler(this.cmbPeriode_SelectedIndexChanged);
            // 
            // labelPeriode
            // 
            this.labelPeriode.Location = new Point(472, 80);
            this.labelPeriode.Name = "labelPeriode";
            // 
            // quateviaCBPeriodeVisu
            // 
            this.quateviaCBPeriodeVisu.Location = new Point(104, 0);
            this.quateviaCBPeriodeVisu.Name = "quateviaCBPeriodeVisu";
            this.quateviaCBPeriodeVisu.Size = new Size(120, 22);
            this.quateviaCBPeriodeVisu.SelectedIndexChanged += new EventHandler(this.quateviaCBPeriodeVisu_SelectedIndexChanged);
            // 
            // labelPeriodeVisu
            // 
            this.labelPeriodeVisu.Location = new Point(48, 0);
            this.labelPeriodeVisu.Name = "labelPeriodeVisu";
            // 
            // _toolBar1
            // 
            this._toolBar1.Name = "_toolBar1";
            this._toolBar1.Size = new Size(168, 42);
            this._toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this._toolBar1_ButtonClick);
            // 
            // quateviaLabTitre
            // 
            this.quateviaLabTitre.Name = "quateviaLabTitre";
            this.quateviaLabTitre.Size = new Size(720, 24);
            // 
            // panelDataGrid
            // 
            this.panelDataGrid.Name = "panelDataGrid";
            this.panelDataGrid.Size = new Size(708, 336);
            // 
            // dataGridEx
            // 
            this.dataGridEx.Name = "dataGridEx";
            this.dataGridEx.Size = new Size(704, 332);
            this.dataGridEx.MouseUp += new MouseEventHandler(this.dataGridEx_MouseUp);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(0, 547);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(720, 27);
            // 
            // quateviaComboBoxFiltre
            // 
            this.quateviaComboBoxFiltre.Location = new Point(232, 1);
            this.quateviaComboBoxFiltre.Name = "quateviaComboBoxFiltre";
            this.quateviaComboBoxFiltre.Size = new Size(168, 22);
            // 
            // textBoxRecherche
            // 
            this.textBoxRecherche.Location = new Point(408, 2);
            this.textBoxRecherche.MaxLength = 20;
            this.textBoxRecherche.Name = "textBoxRecherche";
            this.textBoxRecherche.KeyDown += new KeyEventHandler(this.textBoxRecherche_KeyDown);
            // 
            // quateviaButtonRechercher
            // 
            this.quateviaButtonRechercher.Location = new Point(486, 2);
            this.quateviaButtonRechercher.Name = "quateviaButtonRechercher";
            this.quateviaButtonRechercher.Click += new EventHandler(this.quateviaButtonRechercher_Click);
            // 
            // quateviaLabelNbResultats
            // 
            this.quateviaLabelNbResultats.Location = new Point(576, 6);
            this.quateviaLabelNbResultats.Name = "quateviaLabelNbResultats";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.quateviaComboBoxCode);
            this.panel2.Controls.Add(this.QUATEVIATextboxActivite);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.quateviaLabelInfo);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(708, 136);
            this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
            this.panel2.Controls.SetChildIndex(this.label2, 0);
            this.panel2.Controls.SetChildIndex(this.label1, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaLabelInfo, 0);
            this.panel2.Controls.SetChildIndex(this.label4, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIATextboxActivite, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaComboBoxCode, 0);
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new Size(96, 20);
            this.label1.Text = "Code acte CCAM";
            // 
            // QUATEVIATextbox
            // 
            this.QUATEVIATextbox.Location = new Point(128, 80);
            this.QUATEVIATextbox.MaxLength = 10;
            this.QUATEVIATextbox.Name = "QUATEVIATextbox";
            this.QUATEVIATextbox.Size = new Size(100, 20);
            this.QUATEVIATextbox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Location = new Point(8, 72);
            this.label2.Name = "label2";
            this.label2.Size = new Size(112, 32);
            this.label2.Text = "Nombre total réalisé";
            // 
            // QUATEVIAComboBox
            // 
            this.QUATEVIAComboBox.BackColor = Color.Aqua;
            this.QUATEVIAComboBox.Location = new Point(230, 44);
            this.QUATEVIAComboBox.Name = "QUATEVIAComboBox";
            this.QUATEVIAComboBox.Size = new Size(330, 22);
            this.QUATEVIAComboBox.TabIndex = 1;
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Location = new Point(240, 104);
            this.quateviaButtonValider.Name = "quateviaButtonValider";
            this.quateviaButtonValider.TabIndex = 4;
            this.quateviaButtonValider.Click += new EventHandler(this.quateviaButtonValider_Click);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Location = new Point(344, 104);
            this.quateviaButtonAnnuler.Name = "quateviaButtonAnnuler";
            this.quateviaButtonAnnuler.TabIndex = 4;
            this.quateviaButtonAnnuler.TabStop = false;
            this.quateviaButtonAnnuler.Click += new EventHandler(this.quateviaButtonAnnuler_Click);
            // 
            // imageListModif
            // 
            this.imageListModif.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListModif.ImageStream")));
            // 
            // imageListSupp
            // 
            this.imageListSupp.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListSupp.ImageStream")));
            // 
            // quateviaLabelInfo
            // 
            this.quateviaLabelInfo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelInfo.ForeColor = Color.Navy;
            this.quateviaLabelInfo.Location = new Point(0, 0);
            this.quateviaLabelInfo.Name = "quateviaLabelInfo";
            this.quateviaLabelInfo.Size = new Size(656, 40);
            this.quateviaLabelInfo.TabIndex = 95;
            this.quateviaLabelInfo.Text = "quateviaLabel1";
            this.quateviaLabelInfo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // QUATEVIATextboxActivite
            // 
            this.QUATEVIATextboxActivite.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.QUATEVIATextboxActivite.Location = new Point(608, 45);
            this.QUATEVIATextboxActivite.MaxLength = 1;
            this.QUATEVIATextboxActivite.Name = "QUATEVIATextboxActivite";
            this.QUATEVIATextboxActivite.Size = new Size(37, 20);
            this.QUATEVIATextboxActivite.TabIndex = 2;
            this.QUATEVIATextboxActivite.Text = "";
            this.QUATEVIATextboxActivite.Validating += new CancelEventHandler(this.QUATEVIATextboxActivite_Validating);
            // 
            // label4
            // 
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(560, 49);
            this.label4.Name = "label4";
            this.label4.Size = new Size(48, 16);
            this.label4.TabIndex = 97;
            this.label4.Text = "Activité";
            this.label4.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // quateviaComboBoxCode
            // 
            this.quateviaComboBoxCode.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxCode.Location = new Point(128, 45);
            this.quateviaComboBoxCode.Name = "quateviaComboBoxCode";
            this.quateviaComboBoxCode.Size = new Size(96, 22);
            this.quateviaComboBoxCode.TabIndex = 0;
            this.quateviaComboBoxCode.Text = "quateviaComboBox1";
            // 
            // Frmurc
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(720, 573);
            this.Name = "Frmurc";
            this.KeyDown += new KeyEventHandler(this.Frmurc_KeyDown);
            ((ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panelDataGrid.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridEx)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void quateviaButtonValider_Click(object sender, EventArgs e)
        {
            string[] strChampsToTest = new string[] { "CODECCAM" };
            string tableInsert = "urc";
            // The format used to check the entry is found through the setting keyed by the file
            // type.
            string strPath = this.U._PathApplication + ConfigurationSettings.AppSettings[this._TYPFIC];
            // The uniqueness test is limited to Config's FINESS and the current year and period.
            string strWHERE = "" + " WHERE " + tableInsert + ".FINESS = Config.FINESS AND " + tableInsert + ".ANNEE = '" + this._ANNEE + "' AND " + tableInsert + ".PERIODE = '" + this._PERIODE + "'";
            try
            {
                // A blank activity defaults to "1", as in QUATEVIATextboxActivite_Validating, so
                // code and activity form the stored CODECCAM.
                if (this.QUATEVIATextboxActivite.Text == "")
                {
                    this.QUATEVIATextboxActivite.Text = "1";
                }
                string[] strChampsToTestValue = new string[] { this.QUATEVIAComboBox.SelectedValue.ToString() + this.QUATEVIATextboxActivite.Text };
                // Any exception from format checking, the uniqueness test or the database call
                // lands in the catch below and is shown as a cancelled save.
                this.U.SaisieValide(strPath, this.Concat());
                if (this._Mode == "Ajout")
                {
                    this.U.TestUnicite(strChampsToTest, strChampsToTestValue, tableInsert, "Config", strWHERE, "_NOBS");
                    AccesBD.do_REQ_AJOUT(tableInsert, new string[] { "FINESS", "TYPFIC", "ANNEE", "PERIODE", "CODECCAM", "NBTOT" }, new string[] { this._FINESS, this._TYPFIC, this._ANNEE, this._PERIODE, this.QUATEVIAComboBox.SelectedValue.ToString() + this.QUATEVIATextboxActivite.Text, this.QUATEVIATextbox.Text.ToString() });
                    // After an addition the panel stays open for the next entry; an edit closes
                    // it.
                    this.ModeSaisie();
                    this.RefreshDG();
                }
                else
                {
                    this.U.TestUnicite(strChampsToTest, strChampsToTestValue, tableInsert, "Config", strWHERE, this._NOBS);
                    // An update changes only PERIODE, CODECCAM and NBTOT of the row keyed by NOBS;
                    // the period may have been changed through cmbPeriode.
                    AccesBD.do_REQ_MODIFICATION(tableInsert, new string[] { "NOBS" }, new string[] { this._NOBS }, new string[] { "PERIODE", "CODECCAM", "NBTOT" }, new string[] { this._PERIODE, this.QUATEVIAComboBox.SelectedValue.ToString() + this.QUATEVIATextboxActivite.Text, this.QUATEVIATextbox.Text.ToString() });
                    this.ModeNonSaisie();
                    this.RefreshDG();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("Enregistrement annulé : " + Environment.NewLine + exception.GetBaseException().Message, "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void quateviaButtonAnnuler_Click(object sender, EventArgs e)
        {
            this.ModeNonSaisie();
        }

        private void cmbPeriode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen period feeds the next save, Concat and the label.
            this._PERIODE = this.cmbPeriode.SelectedValue.ToString();
            this.quateviaLabelInfo.Text = "N°Finess = (" + this._FINESS + "), Année = (" + this._ANNEE + "), Période = (" + this._PERIODE + ")\r\n Code acte CCAM = (" + this._CODECCAM + ")";
        }

        /// <summary>
        /// Fields are laid out at fixed widths: FINESS 9, TYPFIC 3, ANNEE 4, PERIODE 2, code 8,
        /// activity 1 and NBTOT 10, right-aligned; for example NBTOT "42" becomes eight spaces then
        /// "42". Padding never truncates, so longer values lengthen the line past 37 characters.
        /// </summary>
        private string Concat()
        {
            string strChamps = "";
            strChamps = strChamps + this._FINESS.PadRight(9) + this._TYPFIC.PadRight(3) + this._ANNEE.PadRight(4) + this._PERIODE.PadRight(2);
            strChamps = strChamps + this.QUATEVIAComboBox.SelectedValue.ToString().PadRight(8) + this.QUATEVIATextboxActivite.Text.PadLeft(1);
            return (strChamps + this.QUATEVIATextbox.Text.PadLeft(10));
        }

        private void Frmurc_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+N behaves like the toolbar's new button.
            if (e.Control && (e.KeyCode == Keys.N))
            {
                this._toolBar1_ButtonClick(this._toolBar1, new ToolBarButtonClickEventArgs(this.toolBarButtonNouveau));
            }
            if (e.Control && (e.KeyCode == Keys.S) && this.panel2.Enabled)
            {
                // Ctrl+S saves only in entry mode, while the edit panel is open.
                this.quateviaButtonValider_Click(this, EventArgs.Empty);
            }
            // F5 reruns the current query.
            if (e.KeyCode == Keys.F5)
            {
                this.RefreshDG();
            }
        }

        private void quateviaCBPeriodeVisu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the view period reruns the search, whose fallback filters on that period.
            this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
        }

        private void QUATEVIATextboxActivite_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Leaving the activity box empty fills in the default "1".
                if (this.QUATEVIATextboxActivite.Text == "")
                {
                    this.QUATEVIATextboxActivite.Text = "1";
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
