/*
 * Lists, adds, edits and deletes SMUR records of table FICHIER_A_0001 in a Windows form built on
 * FrmGeneric. The constructor reads the user's finess, year and period parameters and fills the UO
 * finess list with establishments that have SMUR activity in that year. It then loads the grid.
 * _sql keeps the last query, so RefreshDG reruns it after a search, save or delete and the current
 * filter stays in place. Clicking a row copies its keys into strFiness, strEtabEJ, strAnnee,
 * strPeriode and _BCLFICHIER, which the save and delete paths then use. Saving checks the finess
 * format, validates a fixed-width record from EnregComplet, tests uniqueness, then inserts or
 * updates according to strMode.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Configuration;

using System.IO;

using QUATEVIA.API.PP.UTILS.DESIGN;
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS;

using FICHSUP.BDD;
using FICHSUP.Format;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    public class FrmSmur : FrmGeneric
    {
        #region Déclaration des variables

        #region Composants du Designer

        private System.ComponentModel.IContainer components = null;

        #endregion


        #region Variables applicatives

        private Classe.Util util;	// classe utilitaire
        private string PathApplication;	// Path de l'application
        /// <summary>
        /// Parallel to _Champ: the filter combo's selected index picks the entry at the same
        /// position here. Choosing "Devenir" (index 2) puts "FICHIER_A_0003" into the search WHERE
        /// clause, so both arrays must keep the same length and order.
        /// </summary>
        string[] _IndexFiltrePMSI = { "FICHIER_A_0001", "FICHIER_A_0002", "FICHIER_A_0003" };
        string[] _Champ = { "Finess DCL PMSI", "Finess ETA PMSI", "Devenir" }; //par index change !!
        /// <summary>
        /// Parameter reader taken from util; gives the finess, year and period the form starts
        /// with.
        /// </summary>
        DatabaseProcessor _trtBD;
        /// <summary>
        /// Read from the format record at construction and overwritten with column 4 of each
        /// clicked row. Whatever it holds at save time is written as Finess_Geo and used as the
        /// AppSettings key for the validation file.
        /// </summary>
        string strEtabEJ;

        string strFiness;
        string strAnnee;
        string strPeriode;

        #endregion

        #region composants du Formulaire FichSMUR

        private QUATEVIALabel labelTitreInfos;
        private GroupBox groupBox1;
        private QUATEVIALabel labelLibelCRTransf;
        private QUATEVIALabel labelLibelPRSE;
        private QUATEVIALabel labelLibelPSE;
        private QUATEVIATextboxNombre textBoxCR;
        private QUATEVIATextboxNombre textBoxSE;
        private QUATEVIATextboxNombre textBoxPE;
        private QUATEVIAComboBox cmbCarb;
        private QUATEVIALabel labelLibelNOFINESSETA;
        private QUATEVIALabel labelCarbSMUR;
        /// <summary>
        /// "AJOUT" after the toolbar Add button, "MODIF" after a Modifier cell click; chooses
        /// insert or update in quateviaButtonValider_Click.
        /// </summary>
        private string strMode;
        /// <summary>
        /// Identifier (grid column 2) of the last clicked row; the key for both delete and update.
        /// </summary>
        private string _BCLFICHIER;
        private QUATEVIAComboBox quateviaCBFINESSETAUO;
        private FormatChecker cFormat;

        #endregion

        #endregion


        #region Constructeur FrmFichSmur

        public FrmSmur()
        {
            InitializeComponent();
            cFormat = new FormatChecker();
            this.util = new Classe.Util();

            // util must already exist here, since both the path and _trtBD come from it.
            this.PathApplication = util._PathApplication;

            _trtBD = util._oTrtBD;

            DataRow info = util.RechInfosFormat("FICHSUP", this.PathApplication + ConfigurationManager.AppSettings["pathBDFichSMUR"], "BASE_EJ", "ENREGISTRE_SOUS");
            strEtabEJ = info.ItemArray[3].ToString();

            // These three parameters are read before RemplirCBFINESSUO, which filters
            // establishments by strFiness and strAnnee.
            this.strFiness = _trtBD.RechBDDParamByNom("FICHIER_A_0001_Finess_Pmsi");
            this.strAnnee = _trtBD.RechBDDParamByNom("fichiersup_annee");
            this.strPeriode = _trtBD.RechBDDParamByNom("fichiersup_periode");
            // _PERIODEVISU is the period the unfiltered search restricts to.
            this._PERIODEVISU = this.strPeriode;

            RemplirCBFINESSUO();
            this.cmbPeriode = (QUATEVIAComboBox)util.LoadRefBDFichSup(this.cmbPeriode, "PERIODE", "PERIODE_PERIODE", "PERIODE_NOMPERIODE");
            // The handler is attached only after the stored period is selected, so that initial
            // selection does not run cmbPeriode_SelectedIndexChanged.
            string strPeriodeParam = _trtBD.RechBDDParamByNom("paramQUATEVIA_PERIODE");
            (cmbPeriode).SelectedValue = strPeriodeParam;
            (cmbPeriode).SelectedIndexChanged += new EventHandler(cmbPeriode_SelectedIndexChanged);
            // The edit panel starts locked; only Add or a Modifier click opens it.
            BloquePanelEdition();
            ChargerDataGrid();
        }
        #endregion


        #region private RemplirCBFINESSUO()

        /// <summary>
        /// For each distinct ETA finess under strFiness with Mco "1", counts that ETA's entries
        /// with Mco "1", Mco_Smur "1" and Annee equal to strAnnee. The ETA is listed only when the
        /// count is above zero, so the combo offers only establishments with SMUR activity in the
        /// year. Any exception shows a message and leaves the list as filled so far.
        /// </summary>
        private void RemplirCBFINESSUO()
        {
            try
            {
                string strFichierINI = util._PathApplication + ConfigurationManager.AppSettings["pathINISIGAPS"];

                Quatevia.ControlFiness.CtrlFinessSrv ctrlFiness = new Quatevia.ControlFiness.CtrlFinessSrv(strFichierINI);

                var req = from hFiness in ctrlFiness.RechListFinessParCol(Quatevia.ControlFiness.NomColonne.Finess, strFiness)
                          where hFiness.Mco == "1"
                          select hFiness.NoFinessEta;

                // Distinct keeps an ETA from being listed twice when several rows of the first
                // query share it.
                foreach (var detail in req.Distinct())
                {
                    int iNbFinessSmur = (from hFiness in ctrlFiness.RechListFinessParCol(Quatevia.ControlFiness.NomColonne.Eta, detail)
                                         where hFiness.Mco == "1"
                                         && hFiness.Mco_Smur == "1"
                                         && hFiness.Annee == strAnnee
                                         select hFiness).Count();

                    if (iNbFinessSmur > 0)
                        this.quateviaCBFINESSETAUO.Items.Add(detail);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Format : " + Environment.NewLine + ex.Message, "FICHSMUR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        #endregion


        #region private ChargerDataGrid()

        /// <summary>
        /// Sets _sql to the full table and binds the grid with a fixed column list. It also fills
        /// the filter combo from _Champ and calls AfficherModif so the edit fields show the current
        /// row, if any.
        /// </summary>
        private void ChargerDataGrid()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The grid columns are those of FICHIER_A_0001, the table the period search lists.
                _sql = "SELECT * FROM FICHIER_A_0001";
                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, "BDD_Path");

                quateviaComboBoxFiltre.DataSource = _Champ;
                base.RemplirDataGridView(this.dataGridEx, dsQUATEVIA,
                    new string[] { "Modifier", "Supprimer", "FICHIER_A_0001_ID", "FICHIER_A_0001_Finess_Pmsi", "FICHIER_A_0001_Finess_Geo", "fichiersup_annee", "fichiersup_periode", "FICHIER_A_0001_CarbuantMedecine", "FICHIER_A_0001_CReorganisation", "FICHIER_A_0001_PatientsRadiologieStand", "FICHIER_A_0001_NbpassageUrgence" },
                    new string[] { "Modifier", "Supprimer", "Identifiant", "Finess DCL PMSI", "Finess géographique", "Finess ETA PMSI", "Devenir", "Finess UO", "Nombre de CR", "Patients radiologie standard", "Passages aux urgences" });

                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count + " Résultat(s)";

                AfficherModif();
            }
            catch (Exception exp)
            {
                this.util.Exception(exp);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #endregion


        #region private AfficherModif()

        /// <summary>
        /// Copies the current row into the edit fields by cell position: 7 into the UO combo, 8
        /// into textBoxCR, 9 into textBoxPE, 10 into textBoxSE. These positions match the column
        /// list in ChargerDataGrid only while the grid keeps that order. With no current row the
        /// fields are blanked. The title is rebuilt from the shared finess, year and period.
        /// </summary>
        private void AfficherModif()
        {
            if (dataGridEx.CurrentRow != null)
            {
                quateviaCBFINESSETAUO.SelectedItem = dataGridEx.CurrentRow.Cells[7].Value.ToString();
                textBoxCR.Text = dataGridEx.CurrentRow.Cells[8].Value.ToString();
                textBoxPE.Text = dataGridEx.CurrentRow.Cells[9].Value.ToString();
                textBoxSE.Text = dataGridEx.CurrentRow.Cells[10].Value.ToString();

            }
            else
            {
                quateviaCBFINESSETAUO.SelectedItem = "";
                textBoxCR.Text = "";
                textBoxPE.Text = "";
                textBoxSE.Text = "";
            }

            labelTitreInfos.Text = "Paramètres utilisateur : [" + strFiness + " - " + strAnnee + " / " + this.strPeriode + "]";
            labelTitreInfos.Refresh();

        }
        #endregion


        #region public RefreshDG()

        /// <summary>
        /// Reruns whatever _sql last held, so a search or the initial full load survives saves and
        /// deletes.
        /// </summary>
        public void RefreshDG()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, "BDD_Path");
                dataGridEx.DataSource = dsQUATEVIA.Tables[0].DefaultView;
                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count + " Résultat(s)";

            }
            catch (Exception exp)
            {
                this.util.Exception(exp);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion


        #region private ButtonRechercher_Click(object sender, System.EventArgs e)

        /// <summary>
        /// With both a search text and a filter field, builds a LIKE query on the filter entry
        /// chosen by index. Quotes in the text are doubled first: "l'an" becomes "%l''an%".
        /// Otherwise it lists FICHIER_A_0001 rows of the period in _PERIODEVISU.
        /// </summary>
        private void ButtonRechercher_Click(object sender, System.EventArgs e)
        {
            try
            {
                if ((textBoxRecherche.Text != string.Empty) && (quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty))
                {
                    _sql = "SELECT * FROM Fichier_A,FICHIER_A_0001,FICHIER_A_0002,FICHIER_A_0003 WHERE [AFFICHAGE]='OUI' AND ";
                    _sql += _IndexFiltrePMSI[quateviaComboBoxFiltre.SelectedIndex];
                    _sql += " Like " + "'%" + EchapperSql(textBoxRecherche.Text) + "%'";
                }
                else
                {
                    _sql = "SELECT * FROM FICHIER_A_0001 WHERE fichiersup_periode = '" + EchapperSql(_PERIODEVISU) + "'";
                }

                RefreshDG();
            }
            catch
            {
                throw;
            }
        }
        #endregion


        #region private TextBoxRecherche_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)

        private void TextBoxRecherche_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter in the search box acts like the search button.
            if (e.KeyCode == Keys.Return)
            {
                this.ButtonRechercher_Click(this, System.EventArgs.Empty);
            }

        }
        #endregion


        #region private dataGrid_CellClick(object sender, DataGridViewCellEventArgs e)

        private void DataGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string type = string.Empty;

                // A header click has row or column index -1. Nothing is read from the row, type
                // stays empty, and the default case locks the panel.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    dataGridEx.Select();
                    // Image columns hold Byte[] values, so their ToolTipText stands in for the
                    // cell text. Those tooltips must read "Modifier" or "Supprimer" for the switch
                    // below to match.
                    if (dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == "Byte[]")
                    {
                        type = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
                    }
                    else
                    {
                        type = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    }

                    // These assignments change the shared values used by the next save,
                    // EnregComplet and the title label, not only the display.
                    _BCLFICHIER = dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
                    strFiness = dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
                    strEtabEJ = dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
                    strAnnee = dataGridEx.Rows[e.RowIndex].Cells[5].Value.ToString();
                    this.strPeriode = dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();

                    AfficherModif();
                    // Setting the period combo can raise cmbPeriode_SelectedIndexChanged, which
                    // rewrites strPeriode with the same value and refreshes the title.
                    cmbPeriode.SelectedValue = this.strPeriode;
                }

                switch (type)
                {
                    case "Modifier":
                        {
                            // MAJ d'une fiche SMUR existante
                            strMode = "MODIF";
                            AfficherPanelEdition();
                        }
                        break;
                    case "Supprimer":
                        {
                            // Suppression d'une fiche SMUR
                            if (MessageBox.Show("Voulez-vous vraiment SUPPRIMER l'enregistrement ?", "FIN_SMUR",
                                               MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                            {
                                // Deletes by identifier only, using the row clicked just before;
                                // the grid is then reloaded with the current query.
                                AccesBD.do_REQ_SUPPRESSION("FICHSUP", new string[] { "FICHIER_A_0001_ID" },
                                        new string[] { _BCLFICHIER });
                                BloquePanelEdition();
                                RefreshDG();
                            }
                        }
                        break;
                    default:
                        {
                            BloquePanelEdition();
                        }
                        break;

                }


            }
            catch
            {
                throw;
            }
        }
        #endregion


        #region private toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)

        /// <summary>
        /// Only the "Add" tag is handled; other toolbar buttons do nothing here.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            switch (e.Button.Tag.ToString())
            {
                case "Add":
                    strMode = "AJOUT";
                    AfficherPanelEdition();
                    break;
            }
        }
        #endregion


        #region private AfficherPanelEdition()

        /// <summary>
        /// In add mode the fields are cleared and the button reads "Ajouter". In modify mode the
        /// values AfficherModif put there are kept. Either way the panel and both buttons are
        /// enabled.
        /// </summary>
        private void AfficherPanelEdition()
        {

            if (strMode == "AJOUT")
            {
                this.quateviaButtonValider.Text = "Ajouter";
                quateviaCBFINESSETAUO.SelectedItem = "";
                textBoxCR.Text = "";
                textBoxPE.Text = "";
                textBoxSE.Text = "";
            }
            else
            {
                this.quateviaButtonValider.Text = "Modifier";
            }
            panel2.Enabled = true;
            this.quateviaButtonValider.Visible = true;
            this.quateviaButtonAnnuler.Visible = true;

        }
        #endregion


        #region private BloquePanelEdition()

        private void BloquePanelEdition()
        {
            //mise à faux des visuels 
            panel2.Enabled = false;
            this.quateviaButtonValider.Visible = false;
            this.quateviaButtonAnnuler.Visible = false;

        }
        #endregion


        #region Dispose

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
        #endregion


        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Lays out the form's controls and wires the search, save, cancel, grid click, toolbar and
        /// period-view handlers. The cmbPeriode handler is wired in the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSmur));
            this.labelTitreInfos = new QUATEVIALabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxCR = new QUATEVIATextboxNombre();
            this.textBoxSE = new QUATEVIATextboxNombre();
            this.textBoxPE = new QUATEVIATextboxNombre();
            this.labelLibelCRTransf = new QUATEVIALabel();
            this.labelLibelPRSE = new QUATEVIALabel();
            this.labelLibelPSE = new QUATEVIALabel();
            this.cmbCarb = new QUATEVIAComboBox();
            this.labelLibelNOFINESSETA = new QUATEVIALabel();
            this.labelCarbSMUR = new QUATEVIALabel();
            this.quateviaCBFINESSETAUO = new QUATEVIAComboBox();

            this.panel1.SuspendLayout();
            this.panelDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panel2.SuspendLayout();

            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // quateviaLabTitre
            // 
            this.quateviaLabTitre.Size = new System.Drawing.Size(654, 50);

            // 
            // quateviaComboBoxFiltre
            // 
            this.quateviaComboBoxFiltre.Location = new System.Drawing.Point(152, 1);

            // 
            // quateviaButtonRechercher
            // 
            this.quateviaButtonRechercher.Location = new System.Drawing.Point(420, 2);
            this.quateviaButtonRechercher.Size = new System.Drawing.Size(81, 21);
            this.quateviaButtonRechercher.Click += new System.EventHandler(this.ButtonRechercher_Click);
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.BackColor = System.Drawing.Color.Aqua;
            this.quateviaButtonValider.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaButtonValider.Location = new System.Drawing.Point(241, 191);
            this.quateviaButtonValider.Size = new System.Drawing.Size(88, 25);
            this.quateviaButtonValider.TabIndex = 6;
            this.quateviaButtonValider.Click += new System.EventHandler(this.quateviaButtonValider_Click);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaButtonAnnuler.Location = new System.Drawing.Point(345, 191);
            this.quateviaButtonAnnuler.Size = new System.Drawing.Size(88, 25);
            this.quateviaButtonAnnuler.TabIndex = 7;
            this.quateviaButtonAnnuler.TabStop = false;
            this.quateviaButtonAnnuler.Click += new System.EventHandler(this.quateviaButtonAnnuler_Click);
            // 
            // QUATEVIATextbox
            // 
            this.QUATEVIATextbox.BackColor = System.Drawing.Color.Aqua;
            this.QUATEVIATextbox.Location = new System.Drawing.Point(69, 352);
            this.QUATEVIATextbox.MaxLength = 10;
            this.QUATEVIATextbox.Size = new System.Drawing.Size(16, 20);
            this.QUATEVIATextbox.TabIndex = 2;
            this.QUATEVIATextbox.TabStop = false;
            this.QUATEVIATextbox.Visible = false;

            // 
            // QUATEVIAComboBox
            //
            this.QUATEVIAComboBox.BackColor = System.Drawing.Color.Aqua;
            this.QUATEVIAComboBox.Location = new System.Drawing.Point(92, 9);
            this.QUATEVIAComboBox.Size = new System.Drawing.Size(430, 22);
            this.QUATEVIAComboBox.TabIndex = 1;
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
            this.label1.Location = new System.Drawing.Point(57, 367);
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-5, 351);
            this.label2.Size = new System.Drawing.Size(104, 32);
            this.label2.Text = "";
            this.label2.Visible = false;
            // 
            // textBoxRecherche
            //
            this.textBoxRecherche.Location = new System.Drawing.Point(342, 2);
            this.textBoxRecherche.MaxLength = 20;
            this.textBoxRecherche.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxRecherche_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 486);
            this.panel1.Size = new System.Drawing.Size(654, 27);
            // 
            // quateviaLabelNbResultats
            // 
            this.quateviaLabelNbResultats.Location = new System.Drawing.Point(510, 6);
            // 
            // panelDataGrid
            // 
            this.panelDataGrid.Location = new System.Drawing.Point(4, 284);
            this.panelDataGrid.Size = new System.Drawing.Size(642, 188);
            // 
            // toolBar1
            //
            this._toolBar1.Size = new System.Drawing.Size(160, 42);
            this._toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            //
            // panel2
            // 
            this.panel2.Controls.Add(this.quateviaCBFINESSETAUO);
            this.panel2.Controls.Add(this.labelTitreInfos);
            this.panel2.Controls.Add(this.labelCarbSMUR);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.cmbCarb);
            this.panel2.Controls.Add(this.labelLibelNOFINESSETA);
            this.panel2.Size = new System.Drawing.Size(642, 230);
            this.panel2.Controls.SetChildIndex(this.labelLibelNOFINESSETA, 0);
            this.panel2.Controls.SetChildIndex(this.cmbCarb, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
            this.panel2.Controls.SetChildIndex(this.groupBox1, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
            this.panel2.Controls.SetChildIndex(this.label2, 0);
            this.panel2.Controls.SetChildIndex(this.label1, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.panel2.Controls.SetChildIndex(this.labelCarbSMUR, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.panel2.Controls.SetChildIndex(this.labelTitreInfos, 0);
            this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaCBFINESSETAUO, 0);

            // 
            // dataGridEx
            // 
            this.dataGridEx.Size = new System.Drawing.Size(638, 184);
            this.dataGridEx.CellClick += new DataGridViewCellEventHandler(this.DataGrid_CellClick);
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.Font = new System.Drawing.Font("Comic Sans MS", 9F, System.Drawing.FontStyle.Bold);
            this.cmbPeriode.Location = new System.Drawing.Point(444, 49);
            this.cmbPeriode.Size = new System.Drawing.Size(120, 23);
            this.cmbPeriode.TabIndex = 2;
            // 
            // labelPeriode
            // 
            this.labelPeriode.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPeriode.Location = new System.Drawing.Point(399, 55);
            // 
            // quateviaCBPeriodeVisu
            //
            this.quateviaCBPeriodeVisu.Location = new System.Drawing.Point(46, 0);
            this.quateviaCBPeriodeVisu.SelectedIndexChanged += new System.EventHandler(this.quateviaCBPeriodeVisuTRF_SelectedIndexChanged);

            // 
            // labelPeriodeVisu
            // 
            this.labelPeriodeVisu.Location = new System.Drawing.Point(-10, 0);
            // 
            // labelTitreInfos
            // 
            this.labelTitreInfos.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTitreInfos.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitreInfos.ForeColor = System.Drawing.Color.Navy;
            this.labelTitreInfos.Location = new System.Drawing.Point(3, -2);
            this.labelTitreInfos.Name = "labelTitreInfos";
            this.labelTitreInfos.Size = new System.Drawing.Size(626, 40);
            this.labelTitreInfos.TabIndex = 95;
            this.labelTitreInfos.Text = "Paramètres utilisateur";
            this.labelTitreInfos.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.textBoxCR);
            this.groupBox1.Controls.Add(this.textBoxSE);
            this.groupBox1.Controls.Add(this.textBoxPE);
            this.groupBox1.Controls.Add(this.labelLibelCRTransf);
            this.groupBox1.Controls.Add(this.labelLibelPRSE);
            this.groupBox1.Controls.Add(this.labelLibelPSE);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(26, 75);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(600, 100);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Paramètres d'organisation des urgences";
            //
            // textBoxCR
            //
            this.textBoxCR.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxCR.Location = new System.Drawing.Point(211, 18);
            this.textBoxCR.MaxLength = 6;
            this.textBoxCR.Name = "textBoxCR";
            this.textBoxCR.Size = new System.Drawing.Size(80, 22);
            this.textBoxCR.TabIndex = 3;
            this.textBoxCR.Text = "";
            //
            // textBoxSE
            //
            this.textBoxSE.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxSE.Location = new System.Drawing.Point(305, 54);
            this.textBoxSE.MaxLength = 6;
            this.textBoxSE.Name = "textBoxSE";
            this.textBoxSE.Size = new System.Drawing.Size(80, 22);
            this.textBoxSE.TabIndex = 5;
            this.textBoxSE.Text = "";
            //
            // textBoxPE
            //
            this.textBoxPE.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxPE.Location = new System.Drawing.Point(505, 18);
            this.textBoxPE.MaxLength = 6;
            this.textBoxPE.Name = "textBoxPE";
            this.textBoxPE.Size = new System.Drawing.Size(80, 22);
            this.textBoxPE.TabIndex = 4;
            this.textBoxPE.Text = "";
            //
            // labelLibelCRTransf
            //
            this.labelLibelCRTransf.AutoSize = true;
            this.labelLibelCRTransf.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLibelCRTransf.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLibelCRTransf.Location = new System.Drawing.Point(13, 27);
            this.labelLibelCRTransf.Name = "labelLibelCRTransf";
            this.labelLibelCRTransf.Size = new System.Drawing.Size(163, 13);
            this.labelLibelCRTransf.TabIndex = 0;
            this.labelLibelCRTransf.Text = "Nombre de CR Dépôt + Transfert :";
            //
            // labelLibelPRSE
            //
            this.labelLibelPRSE.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelLibelPRSE.AutoSize = true;
            this.labelLibelPRSE.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLibelPRSE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLibelPRSE.Location = new System.Drawing.Point(13, 59);
            this.labelLibelPRSE.Name = "labelLibelPRSE";
            this.labelLibelPRSE.Size = new System.Drawing.Size(277, 13);
            this.labelLibelPRSE.TabIndex = 0;
            this.labelLibelPRSE.Text = "Nombre de patients passés en radiologie standard";
            //
            // labelLibelPSE
            //
            this.labelLibelPSE.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelLibelPSE.AutoSize = true;
            this.labelLibelPSE.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLibelPSE.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLibelPSE.Location = new System.Drawing.Point(318, 27);
            this.labelLibelPSE.Name = "labelLibelPSE";
            this.labelLibelPSE.Size = new System.Drawing.Size(181, 13);
            this.labelLibelPSE.TabIndex = 0;
            this.labelLibelPSE.Text = "Nombre de passsages aux urgences :";
            // 
            // cmbCarb
            //
            this.cmbCarb.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbCarb.FormattingEnabled = true;
            this.cmbCarb.Location = new System.Drawing.Point(157, 3);
            this.cmbCarb.Name = "labelRegSite";
            this.cmbCarb.Size = new System.Drawing.Size(40, 24);
            this.cmbCarb.TabIndex = 5;
            this.cmbCarb.Visible = false;
            // 
            // labelLibelNOFINESSETA
            //
            this.labelLibelNOFINESSETA.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelLibelNOFINESSETA.AutoSize = true;
            this.labelLibelNOFINESSETA.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelLibelNOFINESSETA.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelLibelNOFINESSETA.Location = new System.Drawing.Point(129, -123);
            this.labelLibelNOFINESSETA.Name = "label5";
            this.labelLibelNOFINESSETA.Size = new System.Drawing.Size(36, 13);
            this.labelLibelNOFINESSETA.TabIndex = 0;
            this.labelLibelNOFINESSETA.Text = "label5";
            this.labelLibelNOFINESSETA.Visible = false;
            // 
            // labelCarbSMUR
            //
            this.labelCarbSMUR.AutoSize = true;
            this.labelCarbSMUR.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCarbSMUR.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelCarbSMUR.Location = new System.Drawing.Point(39, 53);
            this.labelCarbSMUR.Name = "label3";
            this.labelCarbSMUR.Size = new System.Drawing.Size(192, 13);
            this.labelCarbSMUR.TabIndex = 0;
            this.labelCarbSMUR.Text = "Disponibilité carburant pour l\'hélicooptère ?";
            // 
            // quateviaCBFINESSETAUO
            //
            this.quateviaCBFINESSETAUO.Font = new System.Drawing.Font("Comic Sans MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaCBFINESSETAUO.FormattingEnabled = true;
            this.quateviaCBFINESSETAUO.Location = new System.Drawing.Point(237, 49);
            this.quateviaCBFINESSETAUO.MaxLength = 9;
            this.quateviaCBFINESSETAUO.Name = "quateviaCBFINESSETAUO";
            this.quateviaCBFINESSETAUO.Size = new System.Drawing.Size(136, 24);
            this.quateviaCBFINESSETAUO.TabIndex = 97;
            // 
            // FrmSmur
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(654, 512);
            this.Name = "FrmSmur";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region convertiseur générique

        /// <summary>
        /// Returns defaultValue for null, empty or unconvertible text, so
        /// SafeConvert&lt;int&gt;("12", 0) gives 12 and SafeConvert&lt;int&gt;("x", 0) gives 0.
        /// Convert.ChangeType uses the current culture.
        /// </summary>
        public T SafeConvert<T>(string s, T defaultValue)
        {
            try
            {
                if (string.IsNullOrEmpty(s)) return defaultValue;
                return (T)Convert.ChangeType(s, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }
        #endregion


        #region private static EchapperSql(string valeur)

        /// <summary>
        /// Doubles single quotes for SQL string literals; null is returned unchanged.
        /// </summary>
        private static string EchapperSql(string valeur)
        {
            return valeur == null ? null : valeur.Replace("'", "''");
        }
        #endregion


        #region private quateviaButtonValider_Click(object sender, System.EventArgs e)

        private void quateviaButtonValider_Click(object sender, System.EventArgs e)
        {
            // With no UO finess selected this is empty; the finess check in the try block then
            // fails and nothing is saved.
            string[] _ColModif = { Convert.ToString(quateviaCBFINESSETAUO.SelectedItem) };
            string[] _Colref = { "FICHIER_A_0001_CarbuantMedecine" };

            string strBase = "FICHSUP";
            // strEtabEJ is used as a configuration key here, so its current value decides which
            // file SaisieValide receives.
            string strFichierRSA = util._PathApplication + ConfigurationManager.AppSettings[strEtabEJ];
            string strVerif = "[" + strBase + "].FICHIER_A_0001_Finess_Pmsi=[" + strBase
                + "].FICHIER_A_0001_Finess_Geo and FICHIER_A_0001_AnneePmsi='" + EchapperSql(strAnnee) + "' and [" + strBase + "].FICHIER_A_0001_PeriodePMSI='" + EchapperSql(this.strPeriode) + "'";

            try
            {
                // A null selection makes ToString throw NullReferenceException rather than
                // FormatException. The outer catch then reports it, and nothing is written.
                try { cFormat.VerifFmtFinessSMUR(this.util._PathApplication, quateviaCBFINESSETAUO.SelectedItem.ToString(), this.strAnnee); }
                catch (FormatException exp) { MessageBox.Show("finess non valide !" + Environment.NewLine + exp.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Stop); return; }
                // Each check runs before any database call, so an exception from SaisieValide or
                // TestUnicite skips the write and only shows the error box.
                util.SaisieValide(strFichierRSA, this.EnregComplet());

                if (strMode == "AJOUT")
                {
                    //	Si c'est une ajout de fiche SMUR, contrôle d'unicité sur table FICHIER_A_0001
                    util.TestUnicite(_Colref, _ColModif, strBase, "FICHIER_A_0001", strVerif, "");

                    // Number fields go through SafeConvert, so blank or non-numeric text is stored
                    // as "0".
                    AccesBD.do_REQ_AJOUT("FICHSUP", new string[] { "FICHIER_A_0001_Finess_Pmsi", "FICHIER_A_0001_Finess_Geo", "fichiersup_annee", "fichiersup_periode", "FICHIER_A_0001_CarbuantMedecine", "FICHIER_A_0001_CReorganisation", "FICHIER_A_0001_PatientsRadiologieStand", "FICHIER_A_0001_NbpassageUrgence" }, new string[] { this.strFiness, this.strEtabEJ, this.strAnnee, this.strPeriode, quateviaCBFINESSETAUO.SelectedItem.ToString(), SafeConvert<int>(textBoxCR.Text, 0).ToString(), SafeConvert<int>(textBoxPE.Text, 0).ToString(), SafeConvert<int>(textBoxSE.Text, 0).ToString() });
                    // The panel stays open and strMode stays "AJOUT", so the fields are cleared
                    // for another entry.
                    AfficherPanelEdition();
                    RefreshDG();
                }
                else
                {
                    //	Si c'est une MAJ de fiche SMUR, contrôle d'unicité sur table FICHIER_A_0001
                    util.TestUnicite(_Colref, _ColModif, strBase, "FICHIER_A_0001", strVerif, _BCLFICHIER);


                    // Only the period, the UO finess and the three counts are updated; the finess,
                    // establishment and year of the row are left unchanged.
                    AccesBD.do_REQ_MODIFICATION("FICHSUP", new string[] { "FICHIER_A_0001_ID" }, new string[] { _BCLFICHIER }, new string[] { "fichiersup_periode", "FICHIER_A_0001_CarbuantMedecine", "FICHIER_A_0001_CReorganisation", "FICHIER_A_0001_PatientsRadiologieStand", "FICHIER_A_0001_NbpassageUrgence" }, new string[] { this.strPeriode, quateviaCBFINESSETAUO.SelectedItem.ToString(), SafeConvert<int>(textBoxCR.Text, 0).ToString(), SafeConvert<int>(textBoxPE.Text, 0).ToString(), SafeConvert<int>(textBoxSE.Text, 0).ToString() });
                    BloquePanelEdition();
                    RefreshDG();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show("Erreur lors de l'enregistrement !" + Environment.NewLine + exp.GetBaseException().Message
                    , "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        #endregion


        #region private quateviaButtonAnnuler_Click(object sender, System.EventArgs e)

        private void quateviaButtonAnnuler_Click(object sender, System.EventArgs e)
        {
            BloquePanelEdition();
        }
        #endregion


        #region cmbPeriode_SelectedIndexChanged

        /// <summary>
        /// Only strPeriode and the title change here; the grid is not reloaded, but the next save
        /// uses the new period.
        /// </summary>
        private void cmbPeriode_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.strPeriode = (cmbPeriode).SelectedValue.ToString();
            labelTitreInfos.Text = "Paramètres utilisateur : [" + strFiness + " - " + strAnnee + " / " + this.strPeriode + "]";
        }
        #endregion


        #region private string EnregComplet()

        /// <summary>
        /// Builds a fixed-width record: finess 9, establishment 3, year 4 and period 2 padded
        /// right, then UO finess 9 and the three counts 6 each padded left, 45 characters in all.
        /// Period "3" becomes "3 " and CR "12" becomes "    12". Longer values are not cut, so the
        /// record grows. A null UO selection throws.
        /// </summary>
        private string EnregComplet()
        {

            string entetesupp = "";
            entetesupp += strFiness.PadRight(9);
            entetesupp += strEtabEJ.PadRight(3);
            entetesupp += strAnnee.PadRight(4);
            entetesupp += this.strPeriode.PadRight(2);
            entetesupp += quateviaCBFINESSETAUO.SelectedItem.ToString().PadLeft(9);
            entetesupp += textBoxCR.Text.PadLeft(6);
            entetesupp += textBoxPE.Text.PadLeft(6);
            entetesupp += textBoxSE.Text.PadLeft(6);

            return entetesupp;
        }
        #endregion


        #region quateviaCBPeriodeVisuTRF_SelectedIndexChanged

        /// <summary>
        /// Changing the visible period reruns the search with the current text and filter.
        /// </summary>
        private void quateviaCBPeriodeVisuTRF_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ButtonRechercher_Click(this, System.EventArgs.Empty);
        }
        #endregion

    }
}
