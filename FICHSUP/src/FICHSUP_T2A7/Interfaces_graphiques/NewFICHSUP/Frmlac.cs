/*
 * Maintains the rows of the "LAC V3, SURP JMP RMN.7" table in a grid with an edit panel below it.
 * The constructor reads three parameters through the database processor, locks the panel and loads
 * every row. A grid click copies the row's ID and parameters into fields; an exact "Modifier" or
 * "Supprimer" cell then opens the panel or deletes the row. Validate builds a fixed-width record
 * with CreerChaine and passes it to SaisieValide. It then runs TestUnicite and inserts or updates,
 * depending on the action field set by the toolbar or the grid. The search and the refresh share
 * _sql, so F5 and every reload rerun the last query.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS.DESIGN;
using FICHSUP_T2A7.Classe;
using FICHSUP.BDD;
using System.Configuration; 

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    public class Frmlac : FrmGeneric
	{
		private IContainer components;

		private Util oUtil;

		private string pathApplication;

		/// <summary>
		/// Parallel to criteres_affiches: the filter combo shows the labels, and its SelectedIndex
		/// picks the column here. For example, choosing "Poids" (index 2) filters on poids.
		/// </summary>
		private string[] criteres = new string[]
		{
			"casGrave",
			"age_gest",
			"poids"
		};

		private string[] criteres_affiches = new string[]
		{
			"Cas Grave",
			"Age Gestationnel",
			"Poids"
		};

		private DatabaseProcessor oTrtBD;

		/// <summary>
		/// Stays empty until the toolbar or the grid sets it. On validate, "AJOUTER" inserts a row
		/// and any other value updates the row named by id_parametre.
		/// </summary>
		private string action = "";

		/// <summary>
		/// Set from cell 2 on each grid click. Deletion and update use it, so the row last clicked
		/// is the one changed.
		/// </summary>
		private string id_parametre;

		private string orientation;

		/// <summary>
		/// These three start from the database parameters and are overwritten by each row click.
		/// They feed the label, the record and the uniqueness query.
		/// </summary>
		private string depassementRemuneration;

		private string depassementDotation;

		private string type_enfantStr;

		private QUATEVIATextboxQuantite QUATEVIATextbox_cas_grave_remunerationUM1P1;

		private QUATEVIATextboxQuantite QUATEVIATextbox_cas_grave_remunerationUM1P2;

		private QUATEVIATextboxQuantite QUATEVIATextbox_cas_grave_remunerationUM1P3;

		private QUATEVIATextboxQuantite QUATEVIATextbox_cas_grave_remunerationPlatinium;

		private Label label138;

		private QUATEVIALabel QUATEVIALabel_parametre;

		private QUATEVIATextboxQuantite QUATEVIATextbox_cas_grave_remunerationDefaut;

		private GroupBox groupBox6;

		private QUATEVIATextboxQuantite QUATEVIATextbox_an_remunerationUM1P1;

		private QUATEVIATextboxQuantite QUATEVIATextbox_an_remunerationUM1P2;

		private GroupBox groupBox8;

		private Label label140;

		private Label label147;

		private Label label153;

		private Label label155;

		private Label label141;

		private Label label142;

		private Label label139;

		private Label label143;

		private Label label144;

		private Label label145;

		private Label label146;

		private Label label149;

		private Label label150;

		private Label label151;

		private QUATEVIATextboxQuantite QUATEVIATextbox_cas_grave_borne_debut;

		private GroupBox groupBox9;

		private GroupBox groupBox10;

		private GroupBox groupBox11;

		private QUATEVIATextboxNombre QUATEVIATextbox_numFiness;

		private QUATEVIALabel QUATEVIALabel1;

		private string numFiness;

		public Frmlac()
		{
			this.components = null;

			try
			{
				InitializeComponent();
				this.oUtil = new Util();
				this.pathApplication = this.oUtil._PathApplication;
				this.oTrtBD = this.oUtil._oTrtBD;
				DataRow drInfosFormat = this.oUtil.RechInfosFormat("LAC V3, SURP JMP RMN.7", this.oUtil._PathApplication + ConfigurationManager.AppSettings["cheminParamlac"], "paramLac", "FOR_FORMAT");
				// This key is used twice: it selects the format file in the application settings
				// and it is stored in TYPE_ENFANT. Its first 3 characters take the 3-character slot
				// of the record.
				this.type_enfantStr = "nouveauné";
				this.depassementRemuneration = this.oTrtBD.RechBDDParamByNom("depassementRemuneration");
				this.depassementDotation = this.oTrtBD.RechBDDParamByNom("depassementDotation");
				this.orientation = this.oTrtBD.RechBDDParamByNom("orientation");
				this.ReinitialisationFenetre();
				this.Remplir_dataGrid();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Loads every row without a filter and binds the search combo. The column list sets the
		/// cell positions read elsewhere: ID is 2, depassementRemuneration 3, FINESS 4,
		/// depassementDotation 6, orientation 7, then the eight amounts at 8 to 15. Reordering this
		/// list requires changing those indexes.
		/// </summary>
		private void Remplir_dataGrid()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this._sql = "SELECT * FROM \"LAC V3, SURP JMP RMN.7\"";
				this.dsQUATEVIA = AccesBD.do_REQ_SEL_DS(this._sql, "LAC");
				this.quateviaComboBoxFiltre.DataSource = this.criteres_affiches;
				base.RemplirDataGridView(this.dataGridEx, this.dsQUATEVIA, new string[]
				{
					"Modifier",
					"Supprimer",
					"ID",
					"depassementRemuneration",
					"PARAMETRE_FINESS",
					"TYPE_ENFANT",
					"depassementDotation",
					"orientation",
					"UM1P1",
					"PLATINIUM",
					"UM1P3",
					"BORNE_DEBUT",
					"UM1P2",
					"DEFAUT",
					"AN_UM1P2",
					"AN_UM1P1"
				}, new string[]
				{
					"Modifier",
					"Supprimer",
					"Id",
					"Cas Grave",
					"Finess",
					"NN",
					"Age Gestationnel",
					"Poids",
					"UMP1",
					"Platinum",
					"UMP3",
					"Borne",
					"UMP2",
					"Defaut",
					"AN UMP2",
					"AN UMP1"
				});
				this.quateviaLabelNbResultats.Text = this.dsQUATEVIA.Tables[0].Rows.Count.ToString() + " résultat(s)";
				// Fills the panel from whichever row is current after binding, or blanks it when
				// the table is empty.
				this.Init_fields();
			}
			catch (Exception e)
			{
				this.oUtil.Exception(e);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies the current row into the textboxes, the FINESS raw and the eight amounts through
		/// MaskMontant. The label is rebuilt from the fields in both branches, so it follows the
		/// last click even with no current row.
		/// </summary>
		private void Init_fields()
		{
			if (this.dataGridEx.CurrentRow == null)
			{
				this.QUATEVIATextbox_numFiness.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Text = "";
				this.QUATEVIATextbox_cas_grave_borne_debut.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationDefaut.Text = "";
				this.QUATEVIATextbox_an_remunerationUM1P2.Text = "";
				this.QUATEVIATextbox_an_remunerationUM1P1.Text = "";
			}
			else
			{
				this.QUATEVIATextbox_numFiness.Text = this.dataGridEx.CurrentRow.Cells[4].Value.ToString();
				this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[8].Value.ToString());
				this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[9].Value.ToString());
				this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[10].Value.ToString());
				this.QUATEVIATextbox_cas_grave_borne_debut.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[11].Value.ToString());
				this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[12].Value.ToString());
				this.QUATEVIATextbox_cas_grave_remunerationDefaut.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[13].Value.ToString());
				this.QUATEVIATextbox_an_remunerationUM1P2.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[14].Value.ToString());
				this.QUATEVIATextbox_an_remunerationUM1P1.Text = this.oUtil.MaskMontant(this.dataGridEx.CurrentRow.Cells[15].Value.ToString());
			}
			this.QUATEVIALabel_parametre.Text = "Paramètre de RETOUR pour Remboursement : " + this.depassementRemuneration + "\n" + "Paramètre de RETOUR pour Dotation : " + this.depassementDotation + "\n" + "Paramètre d'ORIENTATION du post traitement : " + this.orientation + "\n";
		}

		/// <summary>
		/// Reruns _sql as last set, so a search filter survives refreshes. It rebinds only the data
		/// source, leaving the columns as Remplir_dataGrid built them, and it does not refill the
		/// edit panel.
		/// </summary>
		public void RefreshDG()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.dsQUATEVIA = AccesBD.do_REQ_SEL_DS(this._sql, "LAC");
				this.dataGridEx.DataSource = this.dsQUATEVIA.Tables[0].DefaultView;
				this.quateviaLabelNbResultats.Text = this.dsQUATEVIA.Tables[0].Rows.Count.ToString() + " résultat(s)";
			}
			catch (Exception e)
			{
				this.oUtil.Exception(e);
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
				// A filter applies only when both the search text and the combo item are
				// non-empty. Otherwise the search falls back to the visible-period filter.
				if (this.textBoxRecherche.Text != string.Empty && this.quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
				{
					this._sql = "SELECT * FROM \"LAC V3, SURP JMP RMN.7\" WHERE ";
					this._sql += this.criteres[this.quateviaComboBoxFiltre.SelectedIndex];
					// Doubles any quote in the typed value. For example, filter Poids with text
					// 3"5 gives WHERE poids = "3""5".
					this._sql = this._sql + " = \"" + this.textBoxRecherche.Text.Replace("\"", "\"\"") + "\"";
				}
				else
				{
					this._sql = string.Concat(new string[]
					{
						"Select * FROM \"LAC V3, SURP JMP RMN.7\" WHERE (ANNEEEXEC<=",
						this._PERIODEVISU,
						")"
					});
				}
				this.RefreshDG();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Enter in the search box runs the same search as the button.
		/// </summary>
		private void quateviaTextboxRecherche_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
			}
		}

		private void dataGridEx_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
				string sAction = string.Empty;
				if (e.RowIndex != -1 && e.ColumnIndex != -1)
				{
					this.dataGridEx.Select();
					// An image cell carries its action in the column tooltip, any other cell in
					// its value. Only the exact strings "Modifier" and "Supprimer" trigger an
					// action.
					if (this.dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == "Bitmap")
					{
						sAction = this.dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
					}
					else
					{
						sAction = this.dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
					}
					// The row is copied before the action branch, so the later delete or update
					// uses this row's ID.
					this.id_parametre = this.dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
					this.depassementRemuneration = this.dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
					this.numFiness = this.dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
					this.depassementDotation = this.dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();
					this.orientation = this.dataGridEx.Rows[e.RowIndex].Cells[7].Value.ToString();
					this.Init_fields();
					// Setting the combo can raise cmbPeriode_SelectedIndexChanged, which writes
					// orientation back from the combo and redraws the label.
					this.cmbPeriode.SelectedValue = this.orientation;
				}
				// A click on a header row or a row header leaves sAction empty, which falls to
				// the final branch and locks the edit panel.
				if (sAction == "Modifier")
				{
					this.action = "MODIFIER";
					this.InitialisationFenetre();
				}
				else if (sAction == "Supprimer")
				{
					if (MessageBox.Show("La suppression est définitive." + Environment.NewLine + "Etes-vous sûr(e) de vouloir supprimer ce paramètre ?", "Suppression", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
					{
						// Deletes by ID only, after the OK answer. Cancel leaves the panel as it
						// was.
						AccesBD.do_REQ_SUPPRESSION("LAC V3, SURP JMP RMN.7", new string[]
						{
							"ID"
						}, new string[]
						{
							this.id_parametre
						});
						this.ReinitialisationFenetre();
						this.RefreshDG();
					}
				}
				else
				{
					this.ReinitialisationFenetre();
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Acts only for a button whose Tag is "NOUVEAU"; other toolbar buttons are ignored.
		/// </summary>
		private void quateviaButtonNouveau_Click(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button.Tag.ToString() == "NOUVEAU")
			{
				this.action = "AJOUTER";
				this.InitialisationFenetre();
			}
		}

		/// <summary>
		/// Opens the panel in the mode held by action. Adding clears every textbox, while modifying
		/// keeps the values Init_fields copied from the clicked row.
		/// </summary>
		private void InitialisationFenetre()
		{
			if (this.action == "AJOUTER")
			{
				this.quateviaButtonValider.Text = "Valider";
				this.QUATEVIATextbox_numFiness.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Text = "";
				this.QUATEVIATextbox_cas_grave_borne_debut.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Text = "";
				this.QUATEVIATextbox_cas_grave_remunerationDefaut.Text = "";
				this.QUATEVIATextbox_an_remunerationUM1P2.Text = "";
				this.QUATEVIATextbox_an_remunerationUM1P1.Text = "";
				// Only the dotation parameter is reloaded from the database here.
				// depassementRemuneration and orientation keep the values of the last clicked row,
				// if any.
				this.depassementDotation = this.oTrtBD.RechBDDParamByNom("depassementDotation");
				this.QUATEVIALabel_parametre.Text = "Paramètre de RETOUR pour Remboursement : " + this.depassementRemuneration + "\n" + "Paramètre de RETOUR pour Dotation : " + this.depassementDotation + "\n" + "Paramètre d'ORIENTATION du post traitement : " + this.orientation + "\n";
			}
			else
			{
				this.quateviaButtonValider.Text = "Modifier";
			}
			this.panel2.Enabled = true;
			this.quateviaButtonValider.Visible = true;
			this.quateviaButtonAnnuler.Visible = true;
		}

		/// <summary>
		/// Locks input and hides validate and cancel. The grid and the loaded values are left
		/// untouched.
		/// </summary>
		private void ReinitialisationFenetre()
		{
			this.panel2.Enabled = false;
			this.quateviaButtonValider.Visible = false;
			this.quateviaButtonAnnuler.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the panel and wires the handlers for search, validate, cancel, grid click,
		/// toolbar, period combos and keys. The amount boxes allow 7 characters and the FINESS box
		/// 9, the same widths as their slots in CreerChaine.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Frmlac));
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1 = new QUATEVIATextboxQuantite();
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium = new QUATEVIATextboxQuantite();
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3 = new QUATEVIATextboxQuantite();
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2 = new QUATEVIATextboxQuantite();
			this.label138 = new Label();
			this.QUATEVIALabel_parametre = new QUATEVIALabel();
			this.QUATEVIATextbox_cas_grave_remunerationDefaut = new QUATEVIATextboxQuantite();
			this.groupBox8 = new GroupBox();
			this.groupBox10 = new GroupBox();
			this.label145 = new Label();
			this.groupBox11 = new GroupBox();
			this.label142 = new Label();
			this.label144 = new Label();
			this.groupBox9 = new GroupBox();
			this.label141 = new Label();
			this.label139 = new Label();
			this.label143 = new Label();
			this.label149 = new Label();
			this.label150 = new Label();
			this.label151 = new Label();
			this.QUATEVIATextbox_cas_grave_borne_debut = new QUATEVIATextboxQuantite();
			this.label146 = new Label();
			this.groupBox6 = new GroupBox();
			this.QUATEVIATextbox_an_remunerationUM1P1 = new QUATEVIATextboxQuantite();
			this.label140 = new Label();
			this.label147 = new Label();
			this.QUATEVIATextbox_an_remunerationUM1P2 = new QUATEVIATextboxQuantite();
			this.label153 = new Label();
			this.label155 = new Label();
			this.QUATEVIALabel1 = new QUATEVIALabel();
			this.QUATEVIATextbox_numFiness = new QUATEVIATextboxNombre();
			this.panel1.SuspendLayout();
			this.panelDataGrid.SuspendLayout();
			((ISupportInitialize)this.dsQUATEVIA).BeginInit();
			this.panel2.SuspendLayout();
			this.groupBox8.SuspendLayout();
			this.groupBox10.SuspendLayout();
			this.groupBox11.SuspendLayout();
			this.groupBox9.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			this.quateviaLabTitre.Size = new Size(712, 24);
			this.quateviaLabTitre.Text = "Gestion LAC";
			this.quateviaComboBoxFiltre.Location = new Point(248, 1);
			this.quateviaComboBoxFiltre.Size = new Size(144, 22);
			this.quateviaButtonRechercher.Location = new Point(478, 2);
			this.quateviaButtonRechercher.Click += this.quateviaButtonRechercher_Click;
			this.quateviaButtonValider.Location = new Point(248, 316);
			this.quateviaButtonValider.TabIndex = 8;
			this.quateviaButtonValider.Click += this.quateviaButtonValider_Click;
			this.quateviaButtonAnnuler.Location = new Point(352, 316);
			this.quateviaButtonAnnuler.TabIndex = 9;
			this.quateviaButtonAnnuler.Click += this.quateviaButtonAnnuler_Click;
			this.QUATEVIATextbox.Location = new Point(45, 65);
			this.QUATEVIATextbox.MaxLength = 10;
			this.QUATEVIATextbox.Size = new Size(100, 20);
			this.QUATEVIATextbox.Visible = false;
			this.QUATEVIAComboBox.BackColor = Color.Aqua;
			this.QUATEVIAComboBox.Location = new Point(11, 102);
			this.QUATEVIAComboBox.Size = new Size(448, 22);
			this.QUATEVIAComboBox.Visible = false;
			this.imageListSupp.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListSupp.ImageStream");
			this.imageListSupp.Images.SetKeyName(0, "");
			this.imageListModif.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListModif.ImageStream");
			this.imageListModif.Images.SetKeyName(0, "");
			this.label1.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label1.Location = new Point(5, 60);
			this.label1.Size = new Size(170, 30);
			this.label1.Text = "Nombre de Upate 2 à prévoir pour les nouveaux nés";
			this.label2.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label2.Location = new Point(5, 27);
			this.label2.Size = new Size(170, 30);
			this.label2.Text = "Nombre de Upate 1 à prévoir pour les nouveaux nés";
			this.textBoxRecherche.Location = new Point(400, 2);
			this.textBoxRecherche.MaxLength = 20;
			this.textBoxRecherche.KeyDown += this.quateviaTextboxRecherche_KeyDown;
			this.panel1.Location = new Point(0, 539);
			this.panel1.Size = new Size(712, 27);
			this.quateviaLabelNbResultats.Location = new Point(568, 6);
			this.panelDataGrid.Controls.Add(this.QUATEVIAComboBox);
			this.panelDataGrid.Controls.Add(this.QUATEVIATextbox);
			this.panelDataGrid.Location = new Point(5, 395);
			this.panelDataGrid.Size = new Size(700, 140);
			this._toolBar1.Size = new Size(168, 42);
			this._toolBar1.ButtonClick += this.quateviaButtonNouveau_Click;
			this.panel2.Controls.Add(this.QUATEVIATextbox_numFiness);
			this.panel2.Controls.Add(this.QUATEVIALabel1);
			this.panel2.Controls.Add(this.groupBox6);
			this.panel2.Controls.Add(this.groupBox8);
			this.panel2.Controls.Add(this.QUATEVIALabel_parametre);
			this.panel2.Size = new Size(700, 344);
			this.panel2.Controls.SetChildIndex(this.QUATEVIALabel_parametre, 0);
			this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
			this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
			this.panel2.Controls.SetChildIndex(this.groupBox8, 0);
			this.panel2.Controls.SetChildIndex(this.groupBox6, 0);
			this.panel2.Controls.SetChildIndex(this.QUATEVIALabel1, 0);
			this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox_numFiness, 0);
			this.dataGridEx.Size = new Size(696, 136);
			this.dataGridEx.CellClick += this.dataGridEx_CellClick;
			this.cmbPeriode.Location = new Point(588, 10);
			this.cmbPeriode.Size = new Size(100, 22);
			this.cmbPeriode.SelectedIndexChanged += this.cmbPeriode_SelectedIndexChanged;
			this.labelPeriode.Location = new Point(534, 16);
			this.labelPeriode.Size = new Size(48, 16);
			this.quateviaCBPeriodeVisu.Location = new Point(120, 0);
			this.quateviaCBPeriodeVisu.SelectedIndexChanged += this.quateviaComboBoxPeriodePeriodeVisu_SelectedChanged;
			this.labelPeriodeVisu.Location = new Point(64, 2);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.BackColor = Color.Aqua;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Location = new Point(179, 29);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.MaxLength = 7;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Name = "QUATEVIATextbox_cas_grave_remunerationUM1P1";
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Size = new Size(50, 20);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P1.TabIndex = 0;
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.BackColor = Color.Aqua;
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Location = new Point(179, 66);
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.MaxLength = 7;
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Name = "QUATEVIATextbox_cas_grave_remunerationPlatinium";
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Size = new Size(50, 20);
			this.QUATEVIATextbox_cas_grave_remunerationPlatinium.TabIndex = 1;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.BackColor = Color.Aqua;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Location = new Point(279, 14);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.MaxLength = 7;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Name = "QUATEVIATextbox_cas_grave_remunerationUM1P3";
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Size = new Size(50, 20);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P3.TabIndex = 2;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.BackColor = Color.Aqua;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Location = new Point(279, 80);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.MaxLength = 7;
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Name = "QUATEVIATextbox_cas_grave_remunerationUM1P2";
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Size = new Size(50, 20);
			this.QUATEVIATextbox_cas_grave_remunerationUM1P2.TabIndex = 4;
			this.label138.AutoSize = true;
			this.label138.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label138.Location = new Point(235, 36);
			this.label138.Name = "label138";
			this.label138.Size = new Size(32, 13);
			this.label138.TabIndex = 96;
			this.label138.Text = "OUI";
			this.QUATEVIALabel_parametre.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIALabel_parametre.ForeColor = Color.Navy;
			this.QUATEVIALabel_parametre.Location = new Point(-3, -3);
			this.QUATEVIALabel_parametre.Name = "QUATEVIALabel_parametre";
			this.QUATEVIALabel_parametre.Size = new Size(656, 40);
			this.QUATEVIALabel_parametre.TabIndex = 97;
			this.QUATEVIALabel_parametre.Text = "QUATEVIALabel1";
			this.QUATEVIALabel_parametre.TextAlign = ContentAlignment.MiddleCenter;
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.BackColor = Color.Aqua;
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.Location = new Point(232, 23);
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.MaxLength = 7;
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.Name = "QUATEVIATextbox_cas_grave_remunerationDefaut";
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.Size = new Size(50, 20);
			this.QUATEVIATextbox_cas_grave_remunerationDefaut.TabIndex = 5;
			this.groupBox8.Controls.Add(this.groupBox10);
			this.groupBox8.Controls.Add(this.groupBox11);
			this.groupBox8.Controls.Add(this.groupBox9);
			this.groupBox8.Controls.Add(this.label146);
			this.groupBox8.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.groupBox8.Location = new Point(11, 55);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new Size(680, 200);
			this.groupBox8.TabIndex = 98;
			this.groupBox8.TabStop = false;
			this.groupBox8.Text = "Remboursés";
			this.groupBox10.Controls.Add(this.label2);
			this.groupBox10.Controls.Add(this.label145);
			this.groupBox10.Controls.Add(this.label138);
			this.groupBox10.Controls.Add(this.QUATEVIATextbox_cas_grave_remunerationPlatinium);
			this.groupBox10.Controls.Add(this.label1);
			this.groupBox10.Controls.Add(this.QUATEVIATextbox_cas_grave_remunerationUM1P1);
			this.groupBox10.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.groupBox10.Location = new Point(13, 18);
			this.groupBox10.Name = "groupBox10";
			this.groupBox10.Size = new Size(270, 110);
			this.groupBox10.TabIndex = 100;
			this.groupBox10.TabStop = false;
			this.groupBox10.Text = "Conditions pour valider la ligne";
			this.groupBox10.Controls.SetChildIndex(this.QUATEVIATextbox_cas_grave_remunerationUM1P1, 0);
			this.groupBox10.Controls.SetChildIndex(this.label1, 0);
			this.groupBox10.Controls.SetChildIndex(this.QUATEVIATextbox_cas_grave_remunerationPlatinium, 0);
			this.groupBox10.Controls.SetChildIndex(this.label138, 0);
			this.groupBox10.Controls.SetChildIndex(this.label145, 0);
			this.groupBox10.Controls.SetChildIndex(this.label2, 0);
			this.label145.AutoSize = true;
			this.label145.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label145.Location = new Point(235, 69);
			this.label145.Name = "label145";
			this.label145.Size = new Size(32, 13);
			this.label145.TabIndex = 96;
			this.label145.Text = "OUI";
			this.groupBox11.Controls.Add(this.label142);
			this.groupBox11.Controls.Add(this.label144);
			this.groupBox11.Controls.Add(this.QUATEVIATextbox_cas_grave_remunerationDefaut);
			this.groupBox11.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.groupBox11.Location = new Point(12, 134);
			this.groupBox11.Name = "groupBox11";
			this.groupBox11.Size = new Size(655, 55);
			this.groupBox11.TabIndex = 99;
			this.groupBox11.TabStop = false;
			this.groupBox11.Text = "Post-traitement à prévoir";
			this.label142.Location = new Point(6, 26);
			this.label142.Name = "label142";
			this.label142.Size = new Size(220, 20);
			this.label142.TabIndex = 97;
			this.label142.Text = "label142";
			this.label144.AutoSize = true;
			this.label144.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label144.Location = new Point(297, 26);
			this.label144.Name = "label144";
			this.label144.Size = new Size(32, 13);
			this.label144.TabIndex = 96;
			this.label144.Text = "OUI";
			this.groupBox9.Controls.Add(this.label141);
			this.groupBox9.Controls.Add(this.label139);
			this.groupBox9.Controls.Add(this.label143);
			this.groupBox9.Controls.Add(this.label149);
			this.groupBox9.Controls.Add(this.label150);
			this.groupBox9.Controls.Add(this.label151);
			this.groupBox9.Controls.Add(this.QUATEVIATextbox_cas_grave_remunerationUM1P2);
			this.groupBox9.Controls.Add(this.QUATEVIATextbox_cas_grave_borne_debut);
			this.groupBox9.Controls.Add(this.QUATEVIATextbox_cas_grave_remunerationUM1P3);
			this.groupBox9.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.groupBox9.Location = new Point(296, 16);
			this.groupBox9.Name = "groupBox9";
			this.groupBox9.Size = new Size(370, 110);
			this.groupBox9.TabIndex = 98;
			this.groupBox9.TabStop = false;
			this.groupBox9.Text = "Paramètrage du dataTable";
			this.label141.Location = new Point(13, 76);
			this.label141.Name = "label141";
			this.label141.Size = new Size(255, 30);
			this.label141.TabIndex = 97;
			this.label141.Text = "label141";
			this.label139.Location = new Point(13, 46);
			this.label139.Name = "label139";
			this.label139.Size = new Size(255, 30);
			this.label139.TabIndex = 97;
			this.label139.Text = "label139";
			this.label143.Location = new Point(13, 16);
			this.label143.Name = "label143";
			this.label143.Size = new Size(255, 30);
			this.label143.TabIndex = 97;
			this.label143.Text = "label143";
			this.label149.AutoSize = true;
			this.label149.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label149.Location = new Point(333, 49);
			this.label149.Name = "label149";
			this.label149.Size = new Size(32, 13);
			this.label149.TabIndex = 96;
			this.label149.Text = "OUI";
			this.label150.AutoSize = true;
			this.label150.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label150.Location = new Point(334, 87);
			this.label150.Name = "label150";
			this.label150.Size = new Size(32, 13);
			this.label150.TabIndex = 96;
			this.label150.Text = "OUI";
			this.label151.AutoSize = true;
			this.label151.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label151.Location = new Point(334, 19);
			this.label151.Name = "label151";
			this.label151.Size = new Size(32, 13);
			this.label151.TabIndex = 96;
			this.label151.Text = "OUI";
			this.QUATEVIATextbox_cas_grave_borne_debut.BackColor = Color.Aqua;
			this.QUATEVIATextbox_cas_grave_borne_debut.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_cas_grave_borne_debut.Location = new Point(279, 46);
			this.QUATEVIATextbox_cas_grave_borne_debut.MaxLength = 7;
			this.QUATEVIATextbox_cas_grave_borne_debut.Name = "QUATEVIATextbox_cas_grave_borne_debut";
			this.QUATEVIATextbox_cas_grave_borne_debut.Size = new Size(50, 20);
			this.QUATEVIATextbox_cas_grave_borne_debut.TabIndex = 3;
			this.label146.AutoSize = true;
			this.label146.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label146.Location = new Point(682, 35);
			this.label146.Name = "label146";
			this.label146.Size = new Size(32, 13);
			this.label146.TabIndex = 96;
			this.label146.Text = "OUI";
			this.groupBox6.Controls.Add(this.QUATEVIATextbox_an_remunerationUM1P1);
			this.groupBox6.Controls.Add(this.label140);
			this.groupBox6.Controls.Add(this.label147);
			this.groupBox6.Controls.Add(this.QUATEVIATextbox_an_remunerationUM1P2);
			this.groupBox6.Controls.Add(this.label153);
			this.groupBox6.Controls.Add(this.label155);
			this.groupBox6.Font = new Font("Arial", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.groupBox6.Location = new Point(11, 261);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new Size(680, 45);
			this.groupBox6.TabIndex = 98;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Nouvelle Accouchée";
			this.QUATEVIATextbox_an_remunerationUM1P1.BackColor = Color.Aqua;
			this.QUATEVIATextbox_an_remunerationUM1P1.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_an_remunerationUM1P1.Location = new Point(592, 16);
			this.QUATEVIATextbox_an_remunerationUM1P1.MaxLength = 7;
			this.QUATEVIATextbox_an_remunerationUM1P1.Name = "QUATEVIATextbox_an_remunerationUM1P1";
			this.QUATEVIATextbox_an_remunerationUM1P1.Size = new Size(50, 20);
			this.QUATEVIATextbox_an_remunerationUM1P1.TabIndex = 7;
			this.label140.AutoSize = true;
			this.label140.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label140.Location = new Point(398, 19);
			this.label140.Name = "label140";
			this.label140.Size = new Size(177, 13);
			this.label140.TabIndex = 97;
			this.label140.Text = "label140";
			this.label147.AutoSize = true;
			this.label147.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label147.Location = new Point(6, 19);
			this.label147.Name = "label147";
			this.label147.Size = new Size(173, 13);
			this.label147.TabIndex = 97;
			this.label147.Text = "label147";
			this.QUATEVIATextbox_an_remunerationUM1P2.BackColor = Color.Aqua;
			this.QUATEVIATextbox_an_remunerationUM1P2.Font = new Font("Microsoft Sans Serif", 8f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_an_remunerationUM1P2.Location = new Point(192, 16);
			this.QUATEVIATextbox_an_remunerationUM1P2.MaxLength = 7;
			this.QUATEVIATextbox_an_remunerationUM1P2.Name = "QUATEVIATextbox_an_remunerationUM1P2";
			this.QUATEVIATextbox_an_remunerationUM1P2.Size = new Size(50, 20);
			this.QUATEVIATextbox_an_remunerationUM1P2.TabIndex = 6;
			this.label153.AutoSize = true;
			this.label153.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label153.Location = new Point(640, 20);
			this.label153.Name = "label153";
			this.label153.Size = new Size(32, 13);
			this.label153.TabIndex = 96;
			this.label153.Text = "OUI";
			this.label155.AutoSize = true;
			this.label155.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.label155.Location = new Point(248, 20);
			this.label155.Name = "label155";
			this.label155.Size = new Size(32, 13);
			this.label155.TabIndex = 96;
			this.label155.Text = "OUI";
			this.QUATEVIALabel1.AutoSize = true;
			this.QUATEVIALabel1.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIALabel1.ForeColor = Color.Black;
			this.QUATEVIALabel1.Location = new Point(13, 37);
			this.QUATEVIALabel1.Name = "QUATEVIALabel1";
			this.QUATEVIALabel1.Size = new Size(163, 16);
			this.QUATEVIALabel1.TabIndex = 99;
			this.QUATEVIALabel1.Text = "Numéro de FINESS: ";
			this.QUATEVIATextbox_numFiness.BackColor = Color.Aqua;
			this.QUATEVIATextbox_numFiness.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			this.QUATEVIATextbox_numFiness.Location = new Point(182, 31);
			this.QUATEVIATextbox_numFiness.MaxLength = 9;
			this.QUATEVIATextbox_numFiness.Name = "QUATEVIATextbox_numFiness";
			this.QUATEVIATextbox_numFiness.Size = new Size(110, 22);
			this.QUATEVIATextbox_numFiness.TabIndex = 100;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.ClientSize = new Size(712, 565);
			base.Name = "FrmLac";
			this.KeyDown += this.FrmList_KeyDown;
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelDataGrid.ResumeLayout(false);
			this.panelDataGrid.PerformLayout();
			((ISupportInitialize)this.dsQUATEVIA).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.groupBox8.ResumeLayout(false);
			this.groupBox8.PerformLayout();
			this.groupBox10.ResumeLayout(false);
			this.groupBox10.PerformLayout();
			this.groupBox11.ResumeLayout(false);
			this.groupBox11.PerformLayout();
			this.groupBox9.ResumeLayout(false);
			this.groupBox9.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void quateviaButtonValider_Click(object sender, EventArgs e)
		{
			string[] valeursPrimaire = new string[]
			{
				"PARAMETRE"
			};
			string[] champPrimaire = new string[]
			{
				"PARAMETRE"
			};
			string nomTable = "LAC V3, SURP JMP RMN.7";
			// Padding happens before the record, the query and the write, so all three use the
			// same 9-character form, e.g. "12345" becomes "12345" plus four spaces.
			this.numFiness = this.QUATEVIATextbox_numFiness.Text.PadRight(9);
			// The child-type string is the settings key that gives the path passed with the
			// record.
			string cheminParametre = this.oUtil._PathApplication + ConfigurationManager.AppSettings[this.type_enfantStr];
			// Selects rows sharing this FINESS, dotation and orientation, with quotes doubled in
			// each value.
			string tagRequetes = string.Concat(new string[]
			{
				"SELECT * FROM \"",
				nomTable,
				"\" WHERE \"",
				nomTable,
				"\".PARAMETRE_FINESS = \"",
				this.numFiness.Replace("\"", "\"\""),
				"\" AND \"",
				nomTable,
				"\".depassementDotation = \"",
				this.depassementDotation.Replace("\"", "\"\""),
				"\" AND \"",
				nomTable,
				"\".orientation = \"",
				this.orientation.Replace("\"", "\"\""),
				"\""
			});
			try
			{
				// Runs before any write. An exception from here or the steps below reaches the
				// catch, and nothing more is written.
				this.oUtil.SaisieValide(cheminParametre, this.CreerChaine());
				if (this.action == "AJOUTER")
				{
					// The last argument is "0" when adding and the row's ID when modifying.
					this.oUtil.TestUnicite(champPrimaire, valeursPrimaire, nomTable, "\"LAC V3, SURP JMP RMN.7\"", tagRequetes, "0");
					AccesBD.do_REQ_AJOUT("LAC V3, SURP JMP RMN.7", new string[]
					{
						"depassementRemuneration",
						"PARAMETRE_FINESS",
						"TYPE_ENFANT",
						"depassementDotation",
						"orientation",
						"UM1P1",
						"PLATINIUM",
						"UM1P3",
						"BORNE_DEBUT",
						"UM1P2",
						"DEFAUT",
						"AN_UM1P2",
						"AN_UM1P1"
					}, new string[]
					{
						this.depassementRemuneration,
						this.numFiness,
						this.type_enfantStr,
						this.depassementDotation,
						this.orientation,
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_borne_debut.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationDefaut.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_an_remunerationUM1P2.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_an_remunerationUM1P1.Text)
					});
					// action is still "AJOUTER", so the fields are cleared and the panel stays
					// open for the next entry.
					this.InitialisationFenetre();
					this.RefreshDG();
				}
				else
				{
					this.oUtil.TestUnicite(champPrimaire, valeursPrimaire, nomTable, "\"LAC V3, SURP JMP RMN.7\"", tagRequetes, this.id_parametre);
					// Rewrites ten columns and takes orientation from the combo.
					// depassementRemuneration, TYPE_ENFANT and depassementDotation keep their
					// stored values.
					AccesBD.do_REQ_MODIFICATION("LAC V3, SURP JMP RMN.7", new string[]
					{
						"ID"
					}, new string[]
					{
						this.id_parametre
					}, new string[]
					{
						"PARAMETRE_FINESS",
						"orientation",
						"UM1P1",
						"PLATINIUM",
						"UM1P3",
						"BORNE_DEBUT",
						"UM1P2",
						"DEFAUT",
						"AN_UM1P2",
						"AN_UM1P1"
					}, new string[]
					{
						this.numFiness,
						this.cmbPeriode.SelectedValue.ToString(),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_borne_debut.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationDefaut.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_an_remunerationUM1P2.Text),
						this.oUtil.Montant(this.QUATEVIATextbox_an_remunerationUM1P1.Text)
					});
					this.ReinitialisationFenetre();
					this.RefreshDG();
				}
			}
			catch (Exception e2)
			{
				// GetBaseException shows the innermost message, not a wrapper's.
				MessageBox.Show("Impossible de valider la saisie." + Environment.NewLine + e2.GetBaseException().Message, "Saisie", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void quateviaButtonAnnuler_Click(object sender, EventArgs e)
		{
			this.ReinitialisationFenetre();
		}

		/// <summary>
		/// The new orientation is used by the next record, uniqueness query and insert, and the
		/// label is redrawn at once.
		/// </summary>
		private void cmbPeriode_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.orientation = this.cmbPeriode.SelectedValue.ToString();
			this.QUATEVIALabel_parametre.Text = "Paramètre de RETOUR pour Remboursement : " + this.depassementRemuneration + "\n" + "Paramètre de RETOUR pour Dotation : " + this.depassementDotation + "\n" + "Paramètre d'ORIENTATION du post traitement : " + this.orientation + "\n";
		}

		/// <summary>
		/// Builds the record passed to SaisieValide at validate time, from the current fields and
		/// textboxes.
		/// </summary>
		private string CreerChaine()
		{
			string sChaine = "";
			// The record is fixed-width: 9 + 9 + 3 + 4 + 2 = 27 characters of header, then eight
			// amounts of 7 each, 83 in total. PadRight and PadLeft only widen, so a value longer
			// than its slot shifts every later field instead of being cut; the child-type key,
			// longer than its slot, is cut to 3.
			sChaine = sChaine + this.depassementRemuneration.PadRight(9) + this.numFiness.PadRight(9) + this.type_enfantStr.PadRight(3).Substring(0, 3) + this.depassementDotation.PadRight(4) + this.orientation.PadRight(2);
			// Montant converts each textbox and PadLeft right-aligns it, so "150" fills its
			// 7-character slot as four spaces then 150.
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P1.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationPlatinium.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P3.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_borne_debut.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationUM1P2.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_cas_grave_remunerationDefaut.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_an_remunerationUM1P2.Text).PadLeft(7);
			sChaine += this.oUtil.Montant(this.QUATEVIATextbox_an_remunerationUM1P1.Text).PadLeft(7);
			return sChaine;
		}

		private void FrmList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == Keys.N)
			{
				// Passes toolBarButtonNouveau through the toolbar handler, which acts only if that
				// button's Tag is "NOUVEAU".
				this.quateviaButtonNouveau_Click(this._toolBar1, new ToolBarButtonClickEventArgs(this.toolBarButtonNouveau));
			}
			if (e.Control && e.KeyCode == Keys.S && this.panel2.Enabled)
			{
				// Ctrl+S saves only while the edit panel is open, as the validate button does.
				quateviaButtonValider_Click(this, EventArgs.Empty);
			}
			if (e.KeyCode == Keys.F5)
			{
				// F5 reruns the last query, filter included.
				RefreshDG();
			}
		}

		/// <summary>
		/// Reruns the search. With empty search text, this applies the ANNEEEXEC filter for the
		/// newly chosen period.
		/// </summary>
		private void quateviaComboBoxPeriodePeriodeVisu_SelectedChanged(object sender, EventArgs e)
		{
			this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
		}
	}
}
