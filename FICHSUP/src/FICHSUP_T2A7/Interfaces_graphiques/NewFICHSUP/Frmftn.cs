/*
 * Lists the ftn records that match the FINESS, year and period held in Config, and lets the user
 * add, modify or delete one record through an edit panel. The constructor reads the file type and
 * the FINESS, ANNEE and PERIODE parameters, loads the material combo and locks the panel before
 * afficher binds the grid. A grid click copies the row's key fields into the underscore fields,
 * and Formulaire, Concat and the save handler all read those fields. The text of the clicked cell,
 * or the "N" toolbar button, sets _Mode and opens the panel. Searches rewrite _sql and RefreshDG
 * reruns it, so a filter stays active across refreshes.
 */
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS.DESIGN;
using FICHSUP.BDD;
using FICHSUP_T2A7.Classe;
using FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
	public class Frmftn : FrmGenerique
	{
		/// <summary>
		/// The filter combo's SelectedIndex indexes into this array, so it must keep the same order
		/// and length as _LibColonne, which is the combo's item list. For example, picking "Année"
		/// (index 1) filters on a.ANNEE.
		/// </summary>
		private string[] _CodeColonne = new string[]
		{
			"a.FINESS",
			"a.ANNEE",
			"a.PERIODE",
			"a.TYPMAT",
			"a.FINAUTO"
		};
		private string[] _LibColonne = new string[]
		{
			"N°Finess",
			"Année",
			"Période",
			"Type de Matériel",
			"N° Autorisation d'équipement lourd"
		};
		private IContainer components;
		private Util U;
		private string _PathApplication;
		private Label label3;
		private QUATEVIALabel quateviaLabelInfo;
		private DatabaseProcessor _oTrBD;
		/// <summary>
		/// Set to "Ajout" or "Modif" before ModeSaisie runs; the save handler inserts on "Ajout"
		/// and updates otherwise.
		/// </summary>
		private string _Mode;
		private string _FINESS;
		private string _TYPFIC;
		private string _ANNEE;
		private string _PERIODE;
		private string _TYPMAT;
		private Label label4;
		private Label label5;
		private Label label6;
		private QUATEVIATextboxNombre QUATEVIATextboxNBFTN;
		private QUATEVIATextboxMontant quateviaTextboxValFTN;
		private QUATEVIATextboxMontant quateviaTextboxValFTR;
		private QUATEVIATextboxNombre quateviaTextboxNBFTR;
		/// <summary>
		/// Record number of the last clicked row; it is the key for delete and update.
		/// </summary>
		private string _NOBS;
		public Frmftn()
		{
			try
			{
				this.InitializeComponent();
				this.U = new Util();
				this._PathApplication = this.U._PathApplication;
				this._oTrBD = this.U._oTrtBD;
				// Column 3 of this format row becomes _TYPFIC, which the save handler later uses
				// as an appSettings key and Concat writes as a 3-character segment.
				DataRow drFormat = this.U.RechInfosFormat("ftn", this.U._PathApplication + ConfigurationSettings.AppSettings["RefLstFicNonSTC"], "fichier", "extension");
				this._TYPFIC = drFormat.ItemArray[3].ToString();
				this._FINESS = this._oTrBD.RechBDDParamByNom("FINESS");
				this._ANNEE = this._oTrBD.RechBDDParamByNom("ANNEE");
				this._PERIODE = this._oTrBD.RechBDDParamByNom("PERIODE");
				// The combo's value is CODE and its display text is "CODE - LIBELLE";
				// SelectedValue is what gets stored as TYPMAT.
				this.QUATEVIAComboBox = (QUATEVIAComboBox)this.U.LoadRefBDFichSup(this.QUATEVIAComboBox, "Select CODE,CODE +' - '+ LIBELLE AS LIBELLE from ref_ftn", "CODE", "LIBELLE");
				// The panel is locked before the first display, so the form opens in read-only
				// mode.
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
				// The join with Config keeps only rows for the configured FINESS, year and period,
				// newest NOBS first. The query stays in _sql, so RefreshDG and F5 rerun it.
				this._sql = "SELECT a.NOBS,a.FINESS,a.TYPFIC,a.ANNEE,a.PERIODE,a.TYPMAT,a.FINAUTO,a.VALFTN,a.NBFTN,a.VALFTR,a.NBFTR FROM FTN AS a,Config AS b WHERE a.FINESS = b.FINESS AND a.PERIODE=b.PERIODE AND a.ANNEE=b.ANNEE ORDER BY a.[NOBS] DESC";
				this.dsQUATEVIA = AccesBD.do_REQ_SEL_DS(this._sql, "aldSET");
				this.quateviaComboBoxFiltre.DataSource = this._LibColonne;
				// The first two names are the action columns that AjoutColumn inserts at positions
				// 0 and 1, so data starts at column 2. Formulaire and dataGridEx_MouseUp read
				// cells by position (2 NOBS, 3 FINESS, ... 12 NBFTR), and reordering this list
				// breaks them.
				base.RemplirDataGrid(this.dataGridEx, this.dsQUATEVIA, new string[]
				{
					"Modifier",
					"Supprimer",
					"NOBS",
					"FINESS",
					"TYPFIC",
					"ANNEE",
					"PERIODE",
					"TYPMAT",
					"FINAUTO",
					"VALFTN",
					"NBFTN",
					"VALFTR",
					"NBFTR"
				}, new string[]
				{
					"Modifier",
					"Supprimer",
					"N°Enregistrement",
					"N°Finess",
					"Type fichier",
					"Année",
					"Période",
					"Type de Matériel",
					"N° Autorisation d'équipement lourd",
					"Valeur FTN",
					"Nombre FTN",
					"Valeur FTR",
					"Nombre FTR"
				});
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
			// -1 means the grid has no current row, for example after an empty result, so the
			// inputs are cleared instead of being read.
			if (this.dataGridEx.CurrentRowIndex == -1)
			{
				this.QUATEVIATextbox.Text = "";
				this.quateviaTextboxValFTN.Text = "";
				this.QUATEVIATextboxNBFTN.Text = "";
				this.quateviaTextboxValFTR.Text = "";
				this.quateviaTextboxNBFTR.Text = "";
				this.QUATEVIAComboBox.Text = "";
			}
			else
			{
				// Column 8 is FINAUTO and column 7 is TYPMAT. The amounts in columns 9 and 11 go
				// through MaskMontant for display, while the counts in 10 and 12 are shown
				// unchanged.
				this.QUATEVIATextbox.Text = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 8].ToString();
				this.QUATEVIAComboBox.SelectedValue = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 7].ToString();
				this.quateviaTextboxValFTN.Text = this.U.MaskMontant(this.dataGridEx[this.dataGridEx.CurrentRowIndex, 9].ToString());
				this.QUATEVIATextboxNBFTN.Text = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 10].ToString();
				this.quateviaTextboxValFTR.Text = this.U.MaskMontant(this.dataGridEx[this.dataGridEx.CurrentRowIndex, 11].ToString());
				this.quateviaTextboxNBFTR.Text = this.dataGridEx[this.dataGridEx.CurrentRowIndex, 12].ToString();
			}
			// _TYPMAT stays null until a row is clicked; string.Concat treats null as empty, so
			// the label then ends in "Type de Matériel = ()".
			this.quateviaLabelInfo.Text = string.Concat(new string[]
			{
				"N°Finess = (",
				this._FINESS,
				"), Année = (",
				this._ANNEE,
				"), Période = (",
				this._PERIODE,
				")\r\n Type de Matériel = (",
				this._TYPMAT,
				")"
			});
		}
		/// <summary>
		/// Reruns whatever query _sql holds, rebinds the grid to the new table's view and adds the
		/// action columns again, because a fresh DataSet lacks them.
		/// </summary>
		public void RefreshDG()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.dsQUATEVIA = AccesBD.do_REQ_SEL_DS(this._sql, "aldSET");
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
				// Text search uses LIKE '%text%' on the chosen column and doubles single quotes,
				// so O'Neil becomes O''Neil. This branch has no Config join, so it searches every
				// ftn row.
				if (this.textBoxRecherche.Text != string.Empty && this.quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
				{
					this._sql = "Select a.NOBS,a.FINESS,a.TYPFIC,a.ANNEE,a.PERIODE,a.TYPMAT,a.FINAUTO,a.VALFTN,a.NBFTN,a.VALFTR,a.NBFTR  FROM ftn AS a WHERE ";
					this._sql += this._CodeColonne[this.quateviaComboBoxFiltre.SelectedIndex];
					this._sql = this._sql + " like  '%" + this.textBoxRecherche.Text.Replace("'", "''") + "%' ORDER BY a.[NOBS] DESC ";
				}
				else
				{
					// With no search text, the query lists rows for the Config FINESS and year
					// whose period compares as a string less than or equal to _PERIODEVISU.
					this._sql = "SELECT a.NOBS,a.FINESS,a.TYPFIC,a.ANNEE,a.PERIODE,a.TYPMAT,a.FINAUTO,a.VALFTN,a.NBFTN,a.VALFTR,a.NBFTR  FROM ftn a,Config b WHERE a.FINESS = b.FINESS AND a.PERIODE<='" + this._PERIODEVISU + "' AND a.ANNEE=b.ANNEE ORDER BY a.[NOBS] DESC";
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
				// Enter in the search box runs the same search as the button.
				this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
			}
		}
		private void dataGridEx_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// HitTest maps the mouse point to a grid cell; clicks on headers or empty space
				// are ignored.
				Point point = new Point(e.X, e.Y);
				System.Windows.Forms.DataGrid.HitTestInfo hitTestInfo = this.dataGridEx.HitTest(point);
				if (hitTestInfo.Type == DataGrid.HitTestType.Cell)
				{
					this.dataGridEx.Select(hitTestInfo.Row);
					// These assignments replace the Config values loaded by the constructor, so a
					// later add writes the FINESS, year, period and file type of the last clicked
					// row.
					this._NOBS = this.dataGridEx[hitTestInfo.Row, 2].ToString();
					this._FINESS = this.dataGridEx[hitTestInfo.Row, 3].ToString();
					this._TYPFIC = this.dataGridEx[hitTestInfo.Row, 4].ToString();
					this._ANNEE = this.dataGridEx[hitTestInfo.Row, 5].ToString();
					this._PERIODE = this.dataGridEx[hitTestInfo.Row, 6].ToString();
					this._TYPMAT = this.dataGridEx[hitTestInfo.Row, 7].ToString();
					this.Formulaire();
					// If the index changes, this assignment raises
					// cmbPeriode_SelectedIndexChanged, which resets _PERIODE and the info label.
					this.cmbPeriode.SelectedValue = this._PERIODE;
					// The clicked cell's text picks the action: "Modifier" opens the panel for
					// update, "Supprimer" asks before deleting, and any other cell closes the
					// panel.
					switch (this.dataGridEx[hitTestInfo.Row, hitTestInfo.Column].ToString())
					{
						case "Modifier":
							this._Mode = "Modif";
							this.ModeSaisie();
							break;
						case "Supprimer":
							if (MessageBox.Show("Vous allez supprimer ce code. Voulez vous continuer ?", "Suppression du code ftn", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
							{
								// Deletes by NOBS alone, then refreshes with the current _sql.
								AccesBD.do_REQ_SUPPRESSION("ftn", new string[]
								{
									"NOBS"
								}, new string[]
								{
									this._NOBS
								});
								this.ModeNonSaisie();
								this.RefreshDG();
							}
							break;
						default:
							this.ModeNonSaisie();
							break;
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
			// Only the button tagged "N" is handled; other toolbar buttons do nothing here.
			if (e.Button.Tag.ToString() == "N")
			{
				this._Mode = "Ajout";
				this.ModeSaisie();
			}
		}
		/// <summary>
		/// In "Ajout" mode the inputs are emptied but the combo keeps its selection; in "Modif"
		/// mode the values loaded by Formulaire stay for editing.
		/// </summary>
		private void ModeSaisie()
		{
			if (this._Mode == "Ajout")
			{
				this.quateviaButtonValider.Text = "Ajouter";
				this.QUATEVIATextbox.Text = "";
				this.quateviaTextboxValFTN.Text = "";
				this.QUATEVIATextboxNBFTN.Text = "";
				this.quateviaTextboxValFTR.Text = "";
				this.quateviaTextboxNBFTR.Text = "";
			}
			else
			{
				this.quateviaButtonValider.Text = "Modifier";
			}
			// Ctrl+S in Frmftn_KeyDown checks this flag, so saving by keyboard works only while
			// the panel is enabled.
			this.panel2.Enabled = true;
			this.quateviaButtonValider.Visible = true;
			this.quateviaButtonAnnuler.Visible = true;
			this.QUATEVIAComboBox.Focus();
		}
		private void ModeNonSaisie()
		{
			this.panel2.Enabled = false;
			this.quateviaButtonValider.Visible = false;
			this.quateviaButtonAnnuler.Visible = false;
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out the added amount and count fields, moves base-class controls and hooks up the
		/// event handlers used above.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resourceManager = new ResourceManager(typeof(Frmftn));
			this.QUATEVIATextboxNBFTN = new QUATEVIATextboxNombre();
			this.label3 = new Label();
			this.quateviaLabelInfo = new QUATEVIALabel();
			this.label4 = new Label();
			this.quateviaTextboxValFTN = new QUATEVIATextboxMontant();
			this.label5 = new Label();
			this.quateviaTextboxValFTR = new QUATEVIATextboxMontant();
			this.quateviaTextboxNBFTR = new QUATEVIATextboxNombre();
			this.label6 = new Label();
			((ISupportInitialize)this.dsQUATEVIA).BeginInit();
			this.panelDataGrid.SuspendLayout();
			((ISupportInitialize)this.dataGridEx).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			this.cmbPeriode.Location = new Point(464, 80);
			this.cmbPeriode.Name = "cmbPeriode";
			this.cmbPeriode.Size = new Size(120, 22);
			this.cmbPeriode.SelectedIndexChanged += new EventHandler(this.cmbPeriode_SelectedIndexChanged);
			this.labelPeriode.Location = new Point(410, 80);
			this.labelPeriode.Name = "labelPeriode";
			this.quateviaCBPeriodeVisu.Location = new Point(144, 0);
			this.quateviaCBPeriodeVisu.Name = "quateviaCBPeriodeVisu";
			this.quateviaCBPeriodeVisu.Size = new Size(120, 22);
			this.quateviaCBPeriodeVisu.SelectedIndexChanged += new EventHandler(this.quateviaCBPeriodeVisu_SelectedIndexChanged);
			this.labelPeriodeVisu.Location = new Point(88, 2);
			this.labelPeriodeVisu.Name = "labelPeriodeVisu";
			this._toolBar1.Name = "_toolBar1";
			this._toolBar1.Size = new Size(168, 42);
			this._toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this._toolBar1_ButtonClick);
			this.quateviaLabTitre.Name = "quateviaLabTitre";
			this.quateviaLabTitre.Size = new Size(736, 24);
			this.panelDataGrid.Location = new Point(5, 272);
			this.panelDataGrid.Name = "panelDataGrid";
			this.panelDataGrid.Size = new Size(724, 272);
			this.dataGridEx.Name = "dataGridEx";
			this.dataGridEx.Size = new Size(720, 268);
			this.dataGridEx.MouseUp += new MouseEventHandler(this.dataGridEx_MouseUp);
			this.panel1.Location = new Point(0, 547);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(736, 27);
			this.quateviaComboBoxFiltre.Location = new Point(272, 1);
			this.quateviaComboBoxFiltre.Name = "quateviaComboBoxFiltre";
			this.quateviaComboBoxFiltre.Size = new Size(144, 22);
			this.textBoxRecherche.Location = new Point(424, 2);
			this.textBoxRecherche.MaxLength = 20;
			this.textBoxRecherche.Name = "textBoxRecherche";
			this.textBoxRecherche.KeyDown += new KeyEventHandler(this.textBoxRecherche_KeyDown);
			this.quateviaButtonRechercher.Location = new Point(502, 2);
			this.quateviaButtonRechercher.Name = "quateviaButtonRechercher";
			this.quateviaButtonRechercher.Click += new EventHandler(this.quateviaButtonRechercher_Click);
			this.quateviaLabelNbResultats.Location = new Point(592, 6);
			this.quateviaLabelNbResultats.Name = "quateviaLabelNbResultats";
			this.panel2.Controls.Add(this.quateviaLabelInfo);
			this.panel2.Controls.Add(this.QUATEVIATextboxNBFTN);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.quateviaTextboxValFTN);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.quateviaTextboxValFTR);
			this.panel2.Controls.Add(this.quateviaTextboxNBFTR);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(724, 200);
			this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
			this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
			this.panel2.Controls.SetChildIndex(this.label6, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaTextboxNBFTR, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaTextboxValFTR, 0);
			this.panel2.Controls.SetChildIndex(this.label5, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaTextboxValFTN, 0);
			this.panel2.Controls.SetChildIndex(this.label4, 0);
			this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
			this.panel2.Controls.SetChildIndex(this.label2, 0);
			this.panel2.Controls.SetChildIndex(this.label1, 0);
			this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
			this.panel2.Controls.SetChildIndex(this.label3, 0);
			this.panel2.Controls.SetChildIndex(this.QUATEVIATextboxNBFTN, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaLabelInfo, 0);
			this.label1.Location = new Point(24, 44);
			this.label1.Name = "label1";
			this.label1.Size = new Size(112, 20);
			this.label1.Text = "Type de Matériel";
			this.QUATEVIATextbox.Location = new Point(155, 80);
			this.QUATEVIATextbox.MaxLength = 9;
			this.QUATEVIATextbox.Name = "QUATEVIATextbox";
			this.QUATEVIATextbox.Size = new Size(101, 20);
			this.QUATEVIATextbox.TabIndex = 1;
			this.label2.Location = new Point(24, 72);
			this.label2.Name = "label2";
			this.label2.Size = new Size(128, 32);
			this.label2.Text = "N° Autorisation d'équipement lourd : ";
			this.QUATEVIAComboBox.BackColor = Color.Aqua;
			this.QUATEVIAComboBox.Location = new Point(152, 44);
			this.QUATEVIAComboBox.Name = "QUATEVIAComboBox";
			this.QUATEVIAComboBox.Size = new Size(432, 22);
			this.QUATEVIAComboBox.TabIndex = 0;
			this.quateviaButtonValider.Location = new Point(184, 168);
			this.quateviaButtonValider.Name = "quateviaButtonValider";
			this.quateviaButtonValider.TabIndex = 6;
			this.quateviaButtonValider.Click += new EventHandler(this.quateviaButtonValider_Click);
			this.quateviaButtonAnnuler.Location = new Point(288, 168);
			this.quateviaButtonAnnuler.Name = "quateviaButtonAnnuler";
			this.quateviaButtonAnnuler.TabIndex = 7;
			this.quateviaButtonAnnuler.TabStop = false;
			this.quateviaButtonAnnuler.Click += new EventHandler(this.quateviaButtonAnnuler_Click);
			this.imageListModif.ImageStream = (ImageListStreamer)resourceManager.GetObject("imageListModif.ImageStream");
			this.imageListSupp.ImageStream = (ImageListStreamer)resourceManager.GetObject("imageListSupp.ImageStream");
			this.QUATEVIATextboxNBFTN.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextboxNBFTN.Location = new Point(155, 137);
			this.QUATEVIATextboxNBFTN.MaxLength = 6;
			this.QUATEVIATextboxNBFTN.Name = "QUATEVIATextboxNBFTN";
			this.QUATEVIATextboxNBFTN.Size = new Size(85, 20);
			this.QUATEVIATextboxNBFTN.TabIndex = 3;
			this.QUATEVIATextboxNBFTN.Text = "QUATEVIATextboxNBFTN";
			this.label3.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label3.Location = new Point(24, 129);
			this.label3.Name = "label3";
			this.label3.Size = new Size(120, 32);
			this.label3.TabIndex = 93;
			this.label3.Text = "Nombre FTN  facturé à l'Assurance Maladie";
			this.label3.TextAlign = ContentAlignment.MiddleLeft;
			this.quateviaLabelInfo.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.quateviaLabelInfo.ForeColor = Color.Navy;
			this.quateviaLabelInfo.Location = new Point(0, 0);
			this.quateviaLabelInfo.Name = "quateviaLabelInfo";
			this.quateviaLabelInfo.Size = new Size(656, 40);
			this.quateviaLabelInfo.TabIndex = 95;
			this.quateviaLabelInfo.Text = "quateviaLabel1";
			this.quateviaLabelInfo.TextAlign = ContentAlignment.MiddleCenter;
			this.label4.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label4.Location = new Point(24, 112);
			this.label4.Name = "label4";
			this.label4.Size = new Size(128, 16);
			this.label4.TabIndex = 93;
			this.label4.Text = "Valeur FTN (en euros)";
			this.label4.TextAlign = ContentAlignment.MiddleLeft;
			this.quateviaTextboxValFTN.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.quateviaTextboxValFTN.Location = new Point(155, 109);
			this.quateviaTextboxValFTN.MaxLength = 10;
			this.quateviaTextboxValFTN.Name = "quateviaTextboxValFTN";
			this.quateviaTextboxValFTN.Size = new Size(120, 20);
			this.quateviaTextboxValFTN.TabIndex = 2;
			this.quateviaTextboxValFTN.Text = "QUATEVIATextboxValFTN";
			this.label5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label5.Location = new Point(332, 109);
			this.label5.Name = "label5";
			this.label5.Size = new Size(128, 16);
			this.label5.TabIndex = 93;
			this.label5.Text = "Valeur FTR (en euros)";
			this.label5.TextAlign = ContentAlignment.MiddleLeft;
			this.quateviaTextboxValFTR.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.quateviaTextboxValFTR.Location = new Point(464, 109);
			this.quateviaTextboxValFTR.MaxLength = 10;
			this.quateviaTextboxValFTR.Name = "quateviaTextboxValFTR";
			this.quateviaTextboxValFTR.Size = new Size(120, 20);
			this.quateviaTextboxValFTR.TabIndex = 4;
			this.quateviaTextboxValFTR.Text = "QUATEVIATextboxValFTR";
			this.quateviaTextboxNBFTR.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.quateviaTextboxNBFTR.Location = new Point(464, 137);
			this.quateviaTextboxNBFTR.MaxLength = 6;
			this.quateviaTextboxNBFTR.Name = "quateviaTextboxNBFTR";
			this.quateviaTextboxNBFTR.Size = new Size(80, 20);
			this.quateviaTextboxNBFTR.TabIndex = 5;
			this.quateviaTextboxNBFTR.Text = "QUATEVIATextboxNBFTR";
			this.label6.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.label6.Location = new Point(335, 129);
			this.label6.Name = "label6";
			this.label6.Size = new Size(120, 32);
			this.label6.TabIndex = 93;
			this.label6.Text = "Nombre FTR  facturé à l'Assurance Maladie";
			this.label6.TextAlign = ContentAlignment.MiddleLeft;
			this.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(736, 573);
			base.Name = "Frmftn";
			this.KeyDown += new KeyEventHandler(this.Frmftn_KeyDown);
			((ISupportInitialize)this.dsQUATEVIA).EndInit();
			this.panelDataGrid.ResumeLayout(false);
			((ISupportInitialize)this.dataGridEx).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			base.ResumeLayout(false);
		}
		private void quateviaButtonValider_Click(object sender, EventArgs e)
		{
			// TYPMAT plus FINAUTO form the pair that TestUnicite checks for duplicates.
			string[] tValeursUniques = new string[]
			{
				this.QUATEVIAComboBox.SelectedValue.ToString(),
				this.QUATEVIATextbox.Text
			};
			string[] tChampsUniques = new string[]
			{
				"TYPMAT",
				"FINAUTO"
			};
			string table = "ftn";
			string pathFicRaz = this.U._PathApplication + ConfigurationSettings.AppSettings[this._TYPFIC];
			// With year A and period P this gives " WHERE ftn.FINESS = Config.FINESS AND ftn.ANNEE
			// = 'A' AND ftn.PERIODE = 'P'", the scope of the uniqueness check.
			string lasuite = string.Concat(new string[]
			{
				" WHERE ",
				table,
				".FINESS = Config.FINESS AND ",
				table,
				".ANNEE = '",
				this._ANNEE,
				"' AND ",
				table,
				".PERIODE = '",
				this._PERIODE,
				"'"
			});
			try
			{
				// Validation, uniqueness and the write share one try block, so any exception
				// cancels the remaining steps and is shown as "Enregistrement annulé" with the
				// base message.
				this.U.SaisieValide(pathFicRaz, this.Concat());
				if (this._Mode == "Ajout")
				{
					this.U.TestUnicite(tChampsUniques, tValeursUniques, table, "Config", lasuite, "_NOBS");
					AccesBD.do_REQ_AJOUT("ftn", new string[]
					{
						"FINESS",
						"TYPFIC",
						"ANNEE",
						"PERIODE",
						"TYPMAT",
						"FINAUTO",
						"VALFTN",
						"NBFTN",
						"VALFTR",
						"NBFTR"
					}, new string[]
					{
						this._FINESS,
						this._TYPFIC,
						this._ANNEE,
						this._PERIODE,
						this.QUATEVIAComboBox.SelectedValue.ToString(),
						this.QUATEVIATextbox.Text,
						this.U.Montant(this.quateviaTextboxValFTN.Text),
						this.QUATEVIATextboxNBFTN.Text,
						this.U.Montant(this.quateviaTextboxValFTR.Text),
						this.quateviaTextboxNBFTR.Text
					});
					// After an insert, _Mode is still "Ajout", so ModeSaisie keeps the panel open
					// with empty fields for the next entry.
					this.ModeSaisie();
					this.RefreshDG();
				}
				else
				{
					this.U.TestUnicite(tChampsUniques, tValeursUniques, table, "Config", lasuite, this._NOBS);
					// Updates by NOBS; the period comes from cmbPeriode, while FINESS, TYPFIC and
					// ANNEE keep their stored values.
					AccesBD.do_REQ_MODIFICATION("ftn", new string[]
					{
						"NOBS"
					}, new string[]
					{
						this._NOBS
					}, new string[]
					{
						"PERIODE",
						"TYPMAT",
						"FINAUTO",
						"VALFTN",
						"NBFTN",
						"VALFTR",
						"NBFTR"
					}, new string[]
					{
						this.cmbPeriode.SelectedValue.ToString(),
						this.QUATEVIAComboBox.SelectedValue.ToString(),
						this.QUATEVIATextbox.Text,
						this.U.Montant(this.quateviaTextboxValFTN.Text),
						this.QUATEVIATextboxNBFTN.Text,
						this.U.Montant(this.quateviaTextboxValFTR.Text),
						this.quateviaTextboxNBFTR.Text
					});
					this.ModeNonSaisie();
					this.RefreshDG();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Enregistrement annulé : " + Environment.NewLine + ex.GetBaseException().Message, "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}
		private void quateviaButtonAnnuler_Click(object sender, EventArgs e)
		{
			this.ModeNonSaisie();
		}
		private void cmbPeriode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The chosen period feeds Concat and the info label.
			this._PERIODE = this.cmbPeriode.SelectedValue.ToString();
			this.quateviaLabelInfo.Text = string.Concat(new string[]
			{
				"N°Finess = (",
				this._FINESS,
				"), Année = (",
				this._ANNEE,
				"), Période = (",
				this._PERIODE,
				")\r\n Type de Matériel = (",
				this._TYPMAT,
				")"
			});
		}
		/// <summary>
		/// Builds the fixed-width line passed to SaisieValide. FINESS (9), TYPFIC (3), ANNEE (4),
		/// PERIODE (2), FINAUTO (9) and TYPMAT (10) are left-aligned; the two amounts (10 each) and
		/// two counts (6 each) are right-aligned. That makes 69 characters when no value is longer
		/// than its width, since padding never truncates; NBFTN "12" becomes "    12".
		/// </summary>
		private string Concat()
		{
			string ligne = string.Concat(new string[]
			{
				this._FINESS.PadRight(9),
				this._TYPFIC.PadRight(3),
				this._ANNEE.PadRight(4),
				this._PERIODE.PadRight(2)
			});
			ligne += this.QUATEVIATextbox.Text.PadRight(9);
			ligne += this.QUATEVIAComboBox.SelectedValue.ToString().PadRight(10);
			ligne += this.U.Montant(this.quateviaTextboxValFTN.Text).PadLeft(10);
			ligne += this.U.Montant(this.quateviaTextboxValFTR.Text).PadLeft(10);
			ligne += this.QUATEVIATextboxNBFTN.Text.PadLeft(6);
			ligne += this.quateviaTextboxNBFTR.Text.PadLeft(6);
			return ligne;
		}
		private void Frmftn_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.N)
			{
				// Simulates a toolbar click, so Ctrl+N opens add mode only if toolBarButtonNouveau
				// carries the "N" tag.
				this._toolBar1_ButtonClick(this._toolBar1, new ToolBarButtonClickEventArgs(this.toolBarButtonNouveau));
			}
			if (e.Control && e.KeyCode == Keys.S && this.panel2.Enabled)
			{
				// Ctrl+S saves only in entry mode, while the edit panel is open.
				this.quateviaButtonValider_Click(this, EventArgs.Empty);
			}
			// F5 reruns the current _sql, so any active filter is kept.
			if (e.KeyCode == Keys.F5)
			{
				this.RefreshDG();
			}
		}
		/// <summary>
		/// Changing the display period reruns the search handler; with an empty search box this
		/// takes the _PERIODEVISU branch.
		/// </summary>
		private void quateviaCBPeriodeVisu_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
		}
	}
}
