/*
 * Windows Forms screen for listing, searching, adding, editing and deleting rows of the USMP
 * table. The constructor reads an export format and three parameter values (establishment,
 * institution establishment, period), then loads the grid. Clicking a grid cell copies that row's
 * values into the form's fields and can open the edit panel or delete the row. Valider checks the
 * entered code, builds a fixed-width line for SaisieValide, runs a uniqueness test, then inserts
 * or updates. The query kept in _sql is shared by the initial load, the search and every refresh,
 * and _Modif decides whether a save adds or modifies.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using QUATEVIA.API.PP.UTILS.DESIGN;
using QUATEVIA.API.PP.UTILS.BD;
using FICHSUP.BDD;
using FICHSUP_T2A7.Classe;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    /// <summary>
    /// The grid, panel2, cmbPeriode, the filter and search controls, the tool bar, and the fields
    /// _sql and dsQUATEVIA come from FrmGeneric; this class declares only the amount box, the
    /// header label, the help button and the group box.
    /// </summary>
    public class Frmusmp: FrmGeneric
	{
		private System.ComponentModel.IContainer components = null;
		Util _util;
		string _path;
        /// <summary>
        /// Each entry is the SQL column searched for the cartouche entry at the same index, e.g.
        /// picking id_etab_institution (index 1) searches A.USMP_ID_FTP_INST.
        /// </summary>
        string[] _typeRecherche = new string[] { "A.USMP_ID_FTP", "A.USMP_ID_FTP_INST", "A.USMP_ID_PERIODE_INST" };
        string[] cartouche = new string[] { "id_etablissement", "id_etab_institution", "id_periode_inst" };

        private FICHSUP.BDD.DatabaseProcessor _oTrtBD;
        
        string _Modif;
        string _num;

        QUATEVIALabel quateviaLabelperiode;
        Button button1;
        QUATEVIATextboxMontant QUATEVIAMontant;
        QUATEVIALabel quateviaLabel1;
        GroupBox groupBox1;

        private string _IdEtab;
        private string _FormatFichierExport;
        private string _IdEtabInst;
        private string _IdPeriode;
        private string m_AccesBD;

		//==============================================
		// Methodes
        //==============================================
		public Frmusmp() 
		{
			// Necessaire au fonctionnement du Concepteur Windows Forms
            //
            InitializeComponent();

			try
			{
                _util = new Util();
                _path = _util._PathApplication;

                _oTrtBD = _util._oTrtBD;
                // Item 3 of the returned row becomes the export format; it is later used as an
                // AppSettings key for the validation file path and is written into USMP_ID_PERIODE
                // on insert.
                DataRow rowInfosTransfert = _util.RechInfosFormat("USMP",_util._PathApplication + ConfigurationManager.AppSettings["FICHIER_PARAM_ARCHIV"], _util._TABpref[129], _util._TABpref[130]);
                
                _FormatFichierExport = rowInfosTransfert.ItemArray[3].ToString();

                // These three values fill the header label, go into every inserted row and, for
                // institution and period, restrict the uniqueness check; a grid click overwrites
                // them with the clicked row's values.
                _IdEtab = _oTrtBD.RechBDDParamByNom("USMP_ID_FTP"); 
                _IdEtabInst = _oTrtBD.RechBDDParamByNom("USMP_ID_FTP_INST");
                _IdPeriode = _oTrtBD.RechBDDParamByNom("USMP_ID_PERIODE_INST");
                
                // The form opens read-only; the edit panel is enabled only through Do_Modif_IU.
                ModeNonSaisie();

                affichage_datagridview();
                
            }	
			catch
			{
				throw;
			}
		}

        /// <summary>
        /// Role: Affichage du contenu du DataGridView.
        /// </summary>
		//==============================================
		private void affichage_datagridview()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

                // Kept in _sql so that RefreshDG and F5 rerun this unfiltered query until a search
                // replaces it.
                _sql = @"SELECT A.USMP_NUM,A.USMP_TYPE_USMP ,A.USMP_ID_VALIDE,A.USMP_ID_FTP,A.USMP_ID_PERIODE,A.USMP_ID_FTP_INST,USMP_ID_PERIODE_INST,USMP_TYPE_PRELEV,USMP_MONTANT FROM USMP as A";
				dsQUATEVIA=AccesBD.do_REQ_SEL_DS(_sql,m_AccesBD);
                quateviaComboBoxFiltre.DataSource = cartouche;
                // The third array gives the header text for each column in the second; later code
                // reads cells by position, assuming this order (2 USMP_NUM, 3 USMP_ID_FTP, 4
                // USMP_ID_PERIODE, 5 USMP_ID_FTP_INST, 6 USMP_ID_PERIODE_INST, 7 USMP_TYPE_PRELEV,
                // 8 USMP_MONTANT).
                RemplirDataGridView(
                    dataGridEx,
                    dsQUATEVIA,
                    new string[] {"Numero", "UF", "USMP_NUM", "USMP_ID_FTP", "USMP_ID_PERIODE", "USMP_ID_FTP_INST", "USMP_ID_PERIODE_INST", "USMP_TYPE_PRELEV", "USMP_MONTANT"},
				    new string[] {"Numero", "UF", "Etablissement","id_etablissement","Period","id_etab_institution","id_periode_inst","id_type_usmp","Montant"});
                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count.ToString() + " résultat(s)";

                DefinirTxtboxCB();
			
			}
			catch (Exception Errzz) 
			{
				//Traite les erreurs de chargement du DataGrid
				_util.Exception(Errzz);			
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

        /// <summary>
        /// Role: Définir les choix pour le région Consultation
        /// </summary>
        private void DefinirTxtboxCB()
        {


                // With no current row, for instance an empty table, both input boxes are cleared
                // instead of reading cells.
                if (dataGridEx.CurrentRow == null)
                {
                    QUATEVIAMontant.Text = "";
                    QUATEVIATextbox.Text = "";
                }
                else
                {

                    // Cell 8 holds the amount and cell 7 the withdrawal type; MaskMontant formats
                    // the raw amount for display.
                    QUATEVIAMontant.Text = _util.MaskMontant(dataGridEx.CurrentRow.Cells[8].Value.ToString());
                    QUATEVIATextbox.Text = dataGridEx.CurrentRow.Cells[7].Value.ToString();

                }
            quateviaLabelperiode.Text = "CODE ANO: " + _IdEtab + " / ETABLISSEMENT: " + _IdEtabInst + " / PERIODE: " + _IdPeriode + "   Modifier et/ou Supprimer les lignes";
        }

        public void RefreshDG()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Reruns whatever query _sql last held and binds the table's DefaultView directly;
                // errors are passed to _util.Exception and the cursor is restored in finally
                // either way.
                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, m_AccesBD);
                dataGridEx.DataSource = dsQUATEVIA.Tables[0].DefaultView;
                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count.ToString() + " résultat(s)";
            }
            catch (Exception Errzz)
            {
                //Traite les erreurs de chargement du DataGrid
                _util.Exception(Errzz);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
				
        /// <summary>
        /// Role: Lancement de la recherche.
        /// </summary>
		//==============================================
		void Bouton_rech_Click(object sender, System.EventArgs e)
		{
			try
			{
                // A search needs both a typed value and a filter entry; otherwise the period
                // filter below is used.
                if ((textBoxRecherche.Text != string.Empty) && (quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty))
                {
                    _sql = @"SELECT A.USMP_NUM, A.USMP_TYPE_USMP ,A.USMP_ID_VALIDE, A.USMP_ID_FTP, A.USMP_ID_PERIODE, A.USMP_ID_FTP_INST, A.USMP_ID_PERIODE_INST,USMP_TYPE_PRELEV,USMP_MONTANT FROM USMP AS A WHERE ";
                    // The criterion column is picked by the filter's SelectedIndex, so
                    // _typeRecherche must stay aligned with the list bound to quateviaComboBoxFiltre.
                    _sql += _typeRecherche[quateviaComboBoxFiltre.SelectedIndex];
                    // Prefix match with apostrophes doubled, e.g. typing O'B gives like 'O''B%' so
                    // the quote stays part of the text.
                    _sql = _sql + " like '" + textBoxRecherche.Text.Replace("'", "''") + "%' ";
                }
                else
                {
                    // Keeps rows whose period equals _PERIODEVISU or whose period is null or
                    // empty.
                    _sql = @"SELECT A.USMP_NUM, A.USMP_TYPE_USMP ,A.USMP_ID_VALIDE, A.USMP_ID_FTP, A.USMP_ID_PERIODE, A.USMP_ID_FTP_INST, A.USMP_ID_PERIODE_INST,USMP_TYPE_PRELEV,USMP_MONTANT FROM USMP AS A where ISNULL(USMP_ID_PERIODE,'') = '" + _PERIODEVISU + "' OR ISNULL(USMP_ID_PERIODE,'')='' ";
                }

				RefreshDG();
			}
			catch
			{
				throw;
			}
		}

        void textBoxRecherche_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                Bouton_rech_Click(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Role: Modification requête.
        /// </summary>
        //==============================================
        void dataGridEx_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string Nom_colonne = string.Empty;
                // Header clicks give index -1, leaving Nom_colonne empty so the switch falls to
                // its default and closes the edit panel.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    dataGridEx.Select();
                    // For boolean cells the column tooltip is matched instead of the cell text, so
                    // the switch reacts to a boolean column whose tooltip is Numero or UF.
                    if (dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == "Boolean")
                        Nom_colonne = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
                    else
                        Nom_colonne = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                    // These fields become the target of a later delete or update; _num is the
                    // USMP_NUM key used by both.
                    _num = dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
                    _IdEtab = dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
                    _FormatFichierExport = dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
                    _IdEtabInst = dataGridEx.Rows[e.RowIndex].Cells[5].Value.ToString();
                    _IdPeriode = dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();

                    DefinirTxtboxCB();
                    // Setting SelectedValue can raise cmbPeriode_SelectedIndexChanged, which
                    // copies the combo's value back into _IdPeriode and rewrites the header label.
                    cmbPeriode.SelectedValue = _IdPeriode;
                }

                switch (Nom_colonne)
                {
                    case "Numero":
                        // _Modif set to Oui makes the next Valider update the row _num instead of
                        // inserting.
                        _Modif = "Oui";
                        Do_Modif_IU();
                        break;
                    case "UF":
                        if (MessageBox.Show("Voulez-vous supprimer cette ligne ?", "Suppression", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            // Deletes only after OK, keyed on the USMP_NUM captured above, then
                            // closes the panel and reloads with the current _sql.
                            AccesBD.do_REQ_SUPPRESSION("USMP", new string[] { "USMP_NUM" }, new string[] { _num });
                            ModeNonSaisie();
                            RefreshDG();
                        }
                        break;
                    default:
                        ModeNonSaisie();
                        break;
                }

            }
            catch
            {
                throw;
            }
        }
		//==============================================

		//==============================================
		private void tool_bar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
            // Only the button tagged New is handled; it puts the form in add mode.
            if (e.Button.Tag.ToString() == "New")
            {
                    _Modif = "Non";
                    Do_Modif_IU();
            }

		}

        private void Do_Modif_IU()
        {
            // In add mode the inputs are cleared; in modify mode they keep the values
            // DefinirTxtboxCB copied from the clicked row.
            if (_Modif == "Non")
            {
                quateviaButtonValider.Text = "Ajouter";
                QUATEVIAMontant.Text = "";
                QUATEVIATextbox.Text = "";
            }
            else
            {
                quateviaButtonValider.Text = "Numero";
            }
            panel2.Enabled = true;
            quateviaButtonValider.Visible = true;
            quateviaButtonAnnuler.Visible = true;
        }

        private void ModeNonSaisie()
        {
            panel2.Enabled = false;
            quateviaButtonValider.Visible = false;
            quateviaButtonAnnuler.Visible = false;
        }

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

        #region Windows Form Designer generated code
		/// <summary>
		/// Method required for designer support - don't modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frmusmp));
            this.quateviaLabelperiode = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.button1 = new System.Windows.Forms.Button();
            this.QUATEVIAMontant = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxMontant();
            this.quateviaLabel1 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.panelDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // quateviaLabTitre
            // 
            this.quateviaLabTitre.Size = new System.Drawing.Size(736, 24);
            // 
            // quateviaComboBoxFiltre
            // 
            this.quateviaComboBoxFiltre.Location = new System.Drawing.Point(264, 1);
            this.quateviaComboBoxFiltre.Size = new System.Drawing.Size(152, 22);
            // 
            // quateviaButtonRechercher
            // 
            this.quateviaButtonRechercher.Location = new System.Drawing.Point(502, 2);
            this.quateviaButtonRechercher.Click += new System.EventHandler(this.Bouton_rech_Click);
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Location = new System.Drawing.Point(210, 140);
            this.quateviaButtonValider.TabIndex = 1;
            this.quateviaButtonValider.Click += new System.EventHandler(this.Valider);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Location = new System.Drawing.Point(314, 140);
            this.quateviaButtonAnnuler.TabIndex = 2;
            this.quateviaButtonAnnuler.TabStop = false;
            this.quateviaButtonAnnuler.Click += new System.EventHandler(this.quateviaButtonAnnuler_Click);
            // 
            // QUATEVIATextbox
            // 
            this.QUATEVIATextbox.Location = new System.Drawing.Point(141, 25);
            this.QUATEVIATextbox.MaxLength = 13;
            this.QUATEVIATextbox.Size = new System.Drawing.Size(100, 20);
            // 
            // QUATEVIAComboBox
            // 
            this.QUATEVIAComboBox.BackColor = System.Drawing.Color.Aqua;
            this.QUATEVIAComboBox.Location = new System.Drawing.Point(152, 0);
            this.QUATEVIAComboBox.Size = new System.Drawing.Size(448, 22);
            this.QUATEVIAComboBox.Visible = false;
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
            this.label1.Location = new System.Drawing.Point(24, 8);
            this.label1.Size = new System.Drawing.Size(96, 20);
            this.label1.Text = "Formulaire :";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 52);
            this.label2.Size = new System.Drawing.Size(120, 32);
            this.label2.Text = "Numero de l\'US de Prélèvement";
            // 
            // textBoxRecherche
            // 
            this.textBoxRecherche.Location = new System.Drawing.Point(424, 2);
            this.textBoxRecherche.MaxLength = 20;
            this.textBoxRecherche.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRecherche_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 555);
            this.panel1.Size = new System.Drawing.Size(736, 27);
            // 
            // quateviaLabelNbResultats
            // 
            this.quateviaLabelNbResultats.Location = new System.Drawing.Point(592, 6);
            // 
            // panelDataGrid
            // 
            this.panelDataGrid.Location = new System.Drawing.Point(5, 230);
            this.panelDataGrid.Size = new System.Drawing.Size(724, 320);
            // 
            // _toolBar1
            // 
            this._toolBar1.Size = new System.Drawing.Size(160, 42);
            this._toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tool_bar1_ButtonClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.quateviaLabelperiode);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Size = new System.Drawing.Size(724, 170);
            this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
            this.panel2.Controls.SetChildIndex(this.label1, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.panel2.Controls.SetChildIndex(this.groupBox1, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaLabelperiode, 0);
            // 
            // dataGridEx
            // 
            this.dataGridEx.Size = new System.Drawing.Size(720, 316);
            this.dataGridEx.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridEx_CellClick);
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.Location = new System.Drawing.Point(532, 25);
            this.cmbPeriode.Size = new System.Drawing.Size(152, 22);
            this.cmbPeriode.SelectedIndexChanged += new System.EventHandler(this.cmbPeriode_SelectedIndexChanged);
            // 
            // labelPeriode
            // 
            this.labelPeriode.Location = new System.Drawing.Point(480, 31);
            // 
            // quateviaCBPeriodeVisu
            // 
            this.quateviaCBPeriodeVisu.Location = new System.Drawing.Point(136, 0);
            this.quateviaCBPeriodeVisu.Visible = false;
            this.quateviaCBPeriodeVisu.SelectedIndexChanged += new System.EventHandler(this.quateviaCBPeriodeVisu_SelectedIndexChanged);
            // 
            // labelPeriodeVisu
            // 
            this.labelPeriodeVisu.Location = new System.Drawing.Point(80, 2);
            this.labelPeriodeVisu.Visible = false;
            // 
            // quateviaLabelperiode
            // 
            this.quateviaLabelperiode.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelperiode.ForeColor = System.Drawing.Color.Navy;
            this.quateviaLabelperiode.Location = new System.Drawing.Point(-3, 0);
            this.quateviaLabelperiode.Name = "quateviaLabelperiode";
            this.quateviaLabelperiode.Size = new System.Drawing.Size(656, 40);
            this.quateviaLabelperiode.TabIndex = 95;
            this.quateviaLabelperiode.Text = "CODE ANO: / ETABLISSEMENT: / PERIODE:   Modifier et/ou Supprimer les lignes";
            this.quateviaLabelperiode.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button1.Location = new System.Drawing.Point(250, 52);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(24, 23);
            this.button1.TabIndex = 96;
            this.button1.Text = "<>";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // QUATEVIAMontant
            // 
            this.QUATEVIAMontant.Font = new System.Drawing.Font("Comic Sans MS", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.QUATEVIAMontant.Location = new System.Drawing.Point(141, 56);
            this.QUATEVIAMontant.MaxLength = 9;
            this.QUATEVIAMontant.Name = "QUATEVIAMontant";
            this.QUATEVIAMontant.Size = new System.Drawing.Size(104, 20);
            this.QUATEVIAMontant.TabIndex = 0;
            // 
            // quateviaLabel1
            // 
            this.quateviaLabel1.AutoSize = true;
            this.quateviaLabel1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.quateviaLabel1.Location = new System.Drawing.Point(14, 28);
            this.quateviaLabel1.Name = "quateviaLabel1";
            this.quateviaLabel1.Size = new System.Drawing.Size(121, 13);
            this.quateviaLabel1.TabIndex = 97;
            this.quateviaLabel1.Text = "Montant du Prélèvement";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelPeriode);
            this.groupBox1.Controls.Add(this.cmbPeriode);
            this.groupBox1.Controls.Add(this.QUATEVIATextbox);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.quateviaLabel1);
            this.groupBox1.Controls.Add(this.QUATEVIAMontant);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.groupBox1.Location = new System.Drawing.Point(6, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(700, 90);
            this.groupBox1.TabIndex = 98;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Numero du PSM";
            this.groupBox1.Controls.SetChildIndex(this.button1, 0);
            this.groupBox1.Controls.SetChildIndex(this.QUATEVIAMontant, 0);
            this.groupBox1.Controls.SetChildIndex(this.quateviaLabel1, 0);
            this.groupBox1.Controls.SetChildIndex(this.label2, 0);
            this.groupBox1.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
            this.groupBox1.Controls.SetChildIndex(this.cmbPeriode, 0);
            this.groupBox1.Controls.SetChildIndex(this.labelPeriode, 0);
            // 
            // fentre_US_SUPP_MOD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(736, 581);
            this.Name = "fentre_US_SUPP_MOD";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmUsMpluginPrel_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Role: Modif BD.
        /// </summary>
		//==============================================
		private void Valider(object sender, System.EventArgs e)
		{
            string[] _texterequete = { QUATEVIATextbox.Text};
            string[] _RequeteId = new string[] { "pm_prepa_usmp_select" };
            
            string _table = "USMP";
            string _PATHMAJETAB = _util._PathApplication + ConfigurationManager.AppSettings[_FormatFichierExport];
            string _BDDW = "Where " + _table + ".USMP_NUM=" + _table + ".USMP_NUM AND USMP_ID_FTP_INST='" + _IdEtabInst.Replace("'", "''") + "' AND " + _table + ".USMP_ID_PERIODE_INST='" + _IdPeriode.Replace("'", "''") + "'";

			try
			{
                // Only codes of exactly 7 or 13 characters pass, e.g. a 10-character entry shows
                // the warning and nothing is saved.
                if ((QUATEVIATextbox.Text.Length != 7)&&(QUATEVIATextbox.Text.Length!=13))
                {
                    MessageBox.Show("Vous devez entrer un usmp", "Attention !", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // The path comes from the AppSettings key named by _FormatFichierExport, and the
                // line checked is the fixed-width record built by LigneFichier.
                _util.SaisieValide(_PATHMAJETAB, LigneFichier());
                if (_Modif == "Non")
                {
                    // The same uniqueness test runs for both paths; adding passes "0" as the row
                    // number while modifying passes the edited row's _num, and _BDDW limits the
                    // test to the current institution and period.
                    _util.TestUnicite(_RequeteId, _texterequete, _table, "),({0},'{1}',{2},{3},{4},{5}", _BDDW, "0");
                   
                    AccesBD.do_REQ_AJOUT("USMP", new string[] { "USMP_ID_FTP", "USMP_ID_PERIODE", "USMP_ID_FTP_INST", "USMP_ID_PERIODE_INST", "USMP_TYPE_PRELEV", "USMP_MONTANT" },
                                               new string[] { _IdEtab, _FormatFichierExport, _IdEtabInst, _IdPeriode, QUATEVIATextbox.Text, _util.Montant(QUATEVIAMontant.Text)});
                    // After an insert the form stays in add mode with cleared inputs, ready for
                    // the next entry.
                    Do_Modif_IU();
                    RefreshDG();
                }
                else
                {
                    _util.TestUnicite(_RequeteId, _texterequete, _table, "),({0},'{1}',{2},{3},{4},{5}", _BDDW, _num);
                   
                    // An update changes only the institution period (taken from cmbPeriode), the
                    // type and the amount, keyed on USMP_NUM.
                    AccesBD.do_REQ_MODIFICATION("USMP", new string[] { "USMP_NUM" },
                                              new string[] { _num }, new string[] { "USMP_ID_PERIODE_INST", "USMP_TYPE_PRELEV", "USMP_MONTANT"},
                                              new string[] { cmbPeriode.SelectedValue.ToString(), QUATEVIATextbox.Text, _util.Montant(QUATEVIAMontant.Text) });
                    ModeNonSaisie();
                    RefreshDG();
                 }
			}
			catch (Exception Errzz)
			{
				// An exception from any step stops the steps after it, so a failed check or
				// uniqueness test leaves the table unchanged, and the base message is shown.
				System.Windows.Forms.MessageBox.Show("Attention, Echec de la validation " + System.Environment.NewLine + Errzz.GetBaseException().Message, "Attention !", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		//==============================================

		//==============================================
		private void quateviaButtonAnnuler_Click(object sender, System.EventArgs e)
		{
			// Cancelling only closes the panel; fields such as _num and the id values keep their
			// last values.
			ModeNonSaisie();
		}
		//==============================================

		
		//==============================================
        ///  Role : Action quand on démarre la combobox.
		//==============================================
		private void cmbPeriode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // Also changes the period used by the next insert, the uniqueness filter and
            // LigneFichier.
            _IdPeriode = cmbPeriode.SelectedValue.ToString();
            quateviaLabelperiode.Text = "CODE ANO: " + _IdEtab + " / ETABLISSEMENT: " + _IdEtabInst + " / PERIODE: " + _IdPeriode + "   Modifier et/ou Supprimer les lignes";
		}
 	

		//==============================================
		//methods de contrôle de la saisie des caractères ou chiffre d'une sortie d'un path.
		//==============================================
		private string LigneFichier()
		{
			string filelineout = "";
            // Fields are left-aligned to widths 9, 3, 4, 2 and 13, then the amount right-aligned
            // to 9, giving 40 characters when no value is longer than its width; PadRight never
            // truncates, so a longer value lengthens the line, e.g. an _IdEtab of 123 becomes 123
            // followed by six spaces.
            filelineout += _IdEtab.PadRight(9) + _FormatFichierExport.PadRight(3) + _IdEtabInst.PadRight(4) +_IdPeriode.PadRight(2) + QUATEVIATextbox.Text.PadRight(13);
            filelineout += _util.Montant(QUATEVIAMontant.Text).PadLeft(9);
			return filelineout;
		}
		//==============================================

        //==============================================
        private void button1_Click(object sender, EventArgs e)
        {
            // Help text shown by the small <> button beside the amount box.
            MessageBox.Show(@"Numéro (format 'a9999' ou 'a9a9) 
Lettre majuscule obligatoire pour le premier caractère
et les caractères suivant peuvent être en minuscules
Comportent 5 caractères si le premier est alpha, 
sinon il en comporte 4 si le premier caractère est 

Exemples: 'B4p5' ou 'B111'", "Numéro PSMs", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }
        //==============================================

        //==============================================
        ////Role : Rend les raccourcis actifs.
        //==============================================
        private void FrmUsMpluginPrel_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+N behaves like the tool bar's New button by passing toolBarButtonNouveau to the
            // same handler.
            if (e.Control && e.KeyCode == Keys.N)
            {
                tool_bar1_ButtonClick(_toolBar1, new ToolBarButtonClickEventArgs(this.toolBarButtonNouveau));
            }

            if (e.Control && e.KeyCode == Keys.S && panel2.Enabled)
            {
                // Ctrl+S runs the same validation and save as the validate button, only while
                // the edit panel is open.
                Valider(this, EventArgs.Empty);
            }

            // F5 reruns the last query without changing the filter.
            if (e.KeyCode == Keys.F5)
            {
                RefreshDG();
            }
        }
        //==============================================

        private void quateviaCBPeriodeVisu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the display period reruns the search; with an empty search box this applies
            // the _PERIODEVISU filter.
            Bouton_rech_Click(this, System.EventArgs.Empty);
        }

    }
}
