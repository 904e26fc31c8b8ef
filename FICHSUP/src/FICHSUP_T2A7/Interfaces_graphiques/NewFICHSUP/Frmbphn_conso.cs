/*
 * A Windows Forms screen built on FrmGeneric that lists the rows of one table in a grid and lets
 * the user add, edit or delete a row holding four amounts keyed by establishment, format code,
 * year and period. The constructor reads a format row and stored parameters, fills the period
 * combo and calls LoadData, which stores a query in _sql and binds the grid. A grid click copies
 * the row's key cells into the form fields, and then either opens editing or deletes the row.
 * Validation builds a fixed-width record, hands it to util for checking, inserts or updates, and
 * then reruns _sql through RefreshDG.
 */
using QUATEVIA.API.PP.UTILS.DESIGN;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{

	public class Frmbphn_conso : FrmGeneric
	{
        private IContainer components;
        private Classe.Util util;
        private string pathApplication;
        /// <summary>
        /// Column names used in the search WHERE clause. They are index-aligned with filterLabels,
        /// which is the filter combo's data source, so the combo's SelectedIndex picks the column.
        /// </summary>
        private string[] filterColumns;
        private string[] filterLabels;
        private FICHSUP.BDD.DatabaseProcessor databaseProcessor;
        private QUATEVIALabel labelHeader;
        private System.Windows.Forms.GroupBox groupBox1;
        private QUATEVIALabel labelAmount1;
        private QUATEVIATextboxMontant textBoxAmount2;
        private QUATEVIALabel labelAmount2;
        private QUATEVIATextboxMontant textBoxAmount1;
        private System.Windows.Forms.GroupBox groupBox2;
        private QUATEVIALabel labelAmount4;
        private QUATEVIALabel labelAmount3;
        private QUATEVIATextboxMontant textBoxAmount3;
        private QUATEVIATextboxMontant textBoxAmount4;
        /// <summary>
        /// Holds one of two resource strings: 19480 is set by the toolbar for a new record and
        /// 19300 is set from a grid click. EnableEdition and ValidateButton_Click branch only on
        /// the 19480 value.
        /// </summary>
        private string editMode;
        /// <summary>
        /// establishment, formatCode, year and period start from stored parameters and are
        /// overwritten by each grid row click. Insert, update, the header text and BuildRecord all
        /// read them.
        /// </summary>
        private string establishment;
        private string formatCode;
        private string year;
        private string period;
        private string selectedId;
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Frmbphn_conso()
		{
			// Dispose disposes components only when it is non-null.
			components = null;
			filterColumns = new string[3]
			{
				StringResources.StringTable.GetString(16456),
				StringResources.StringTable.GetString(16476),
				StringResources.StringTable.GetString(16494)
			};
			filterLabels = new string[3]
			{
				StringResources.StringTable.GetString(16516),
				StringResources.StringTable.GetString(16536),
				StringResources.StringTable.GetString(16550)
			};
			try
			{
				InitializeComponent();
				util = new Classe.Util();
				pathApplication = util._PathApplication;
				databaseProcessor = util._oTrtBD;
				// Reads a format row from a file under the application path named by an app
				// setting. Its column 3 becomes formatCode, which ValidateButton_Click later uses
				// as an app setting key for the validation file.
				DataRow drFormat = util.RechInfosFormat(StringResources.StringTable.GetString(12554), util._PathApplication + ConfigurationManager.AppSettings[StringResources.StringTable.GetString(16568)], StringResources.StringTable.GetString(16596), StringResources.StringTable.GetString(16614));
				formatCode = drFormat.ItemArray[3].ToString();
				establishment = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16636));
				year = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16652));
				period = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16666));
				// _PERIODEVISU feeds the fallback query built in SearchButton_Click when no search
				// text is given.
				base._PERIODEVISU = period;
				base.cmbPeriode = (QUATEVIAComboBox)util.LoadRefBDFichSup(base.cmbPeriode, StringResources.StringTable.GetString(16684), StringResources.StringTable.GetString(16774), StringResources.StringTable.GetString(16786));
				// The selected value is set before the handler is attached, so this initial
				// selection does not run PeriodCombo_SelectedIndexChanged.
				base.cmbPeriode.SelectedValue = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16804));
				base.cmbPeriode.SelectedIndexChanged += new EventHandler(PeriodCombo_SelectedIndexChanged);
				// The edit panel starts locked until a grid click or the toolbar opens it.
				DisableEdition();
				LoadData();
			}
			catch
			{
				throw;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadData()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Kept in _sql so that RefreshDG and F5 rerun the same query until a search
				// replaces it.
				_sql = StringResources.StringTable.GetString(16822);
				dsQUATEVIA = QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SEL_DS(_sql, StringResources.StringTable.GetString(17442));
				quateviaComboBoxFiltre.DataSource = filterLabels;
				// Two 11-element arrays matched by position. The order fixes the cell indexes read
				// elsewhere: 2 is the key column (17502) used for delete and update, 3 to 6 are
				// establishment, format, year and period, and 7 to 10 are the four amounts.
				base.RemplirDataGridView(dataGridEx, dsQUATEVIA, new string[11]
				{
					StringResources.StringTable.GetString(17460),
					StringResources.StringTable.GetString(17480),
					StringResources.StringTable.GetString(17502),
					StringResources.StringTable.GetString(16636),
					StringResources.StringTable.GetString(17514),
					StringResources.StringTable.GetString(16652),
					StringResources.StringTable.GetString(16666),
					StringResources.StringTable.GetString(17530),
					StringResources.StringTable.GetString(17560),
					StringResources.StringTable.GetString(17588),
					StringResources.StringTable.GetString(17618)
				}, new string[11]
				{
					StringResources.StringTable.GetString(17460),
					StringResources.StringTable.GetString(17480),
					StringResources.StringTable.GetString(17646),
					StringResources.StringTable.GetString(16516),
					StringResources.StringTable.GetString(17682),
					StringResources.StringTable.GetString(16536),
					StringResources.StringTable.GetString(16550),
					StringResources.StringTable.GetString(17710),
					StringResources.StringTable.GetString(17764),
					StringResources.StringTable.GetString(17856),
					StringResources.StringTable.GetString(17910)
				});
				// The result count is followed by a resource suffix.
				quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count + StringResources.StringTable.GetString(18002);
				DisplaySelection();
			}
			catch (Exception ex)
			{
				util.Exception(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisplaySelection()
		{
			// With no current row, for example an empty result, all four amount boxes are reset to
			// resource 18038.
			if (dataGridEx.CurrentRow == null)
			{
				textBoxAmount1.Text = StringResources.StringTable.GetString(18038);
				textBoxAmount2.Text = StringResources.StringTable.GetString(18038);
				textBoxAmount3.Text = StringResources.StringTable.GetString(18038);
				textBoxAmount4.Text = StringResources.StringTable.GetString(18038);
			}
			else
			{
				// Cells 7 to 10 are the amount columns, formatted for display through
				// util.MaskMontant.
				textBoxAmount1.Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[7].Value.ToString());
				textBoxAmount2.Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[8].Value.ToString());
				textBoxAmount3.Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[9].Value.ToString());
				textBoxAmount4.Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[10].Value.ToString());
			}
			// PeriodCombo_SelectedIndexChanged builds the same header, so both places must change
			// together.
			labelHeader.Text = StringResources.StringTable.GetString(18044) + establishment + StringResources.StringTable.GetString(18072) + year + StringResources.StringTable.GetString(18100) + period + StringResources.StringTable.GetString(18132);
			labelHeader.Refresh();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshDG()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Reruns whatever is in _sql. DisplaySelection is not called here, so the amount
				// boxes keep their last values.
				dsQUATEVIA = QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SEL_DS(_sql, StringResources.StringTable.GetString(17442));
				dataGridEx.DataSource = dsQUATEVIA.Tables[0].DefaultView;
				quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count + StringResources.StringTable.GetString(18002);
			}
			catch (Exception ex)
			{
				util.Exception(ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SearchButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Needs both search text and a filter choice. Apostrophes are doubled before the
				// text is placed in the SQL literal, so O'Neil becomes O''Neil.
				if (textBoxRecherche.Text != string.Empty && quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
				{
					_sql = StringResources.StringTable.GetString(18138);
					// Works only while filterColumns and filterLabels keep the same order.
					_sql += filterColumns[quateviaComboBoxFiltre.SelectedIndex];
					_sql = _sql + StringResources.StringTable.GetString(18580) + textBoxRecherche.Text.Replace("'", "''") + StringResources.StringTable.GetString(18602);
				}
				else
				{
					// Without search text, the query is rebuilt around the visualisation period
					// _PERIODEVISU.
					_sql = StringResources.StringTable.GetString(18658) + base._PERIODEVISU + StringResources.StringTable.GetString(19194);
				}
				RefreshDG();
			}
			catch
			{
				throw;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void TextBoxSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the search box runs the same search as the button.
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				SearchButton_Click(this, EventArgs.Empty);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DataGrid_CellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
		{
			try
			{
				string sValeurCellule = string.Empty;
				// Clicks on a header have index -1. They leave the key fields unchanged and fall
				// through to the action test below with an empty cell value.
				if (e.RowIndex != -1 && e.ColumnIndex != -1)
				{
					dataGridEx.Select();
					// When the cell's value type name equals resource 19286, the column's
					// ToolTipText stands in for the value, so action columns are recognised by
					// their tooltip.
					if (dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == StringResources.StringTable.GetString(19286))
					{
						sValeurCellule = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
					}
					else
					{
						sValeurCellule = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
					}
					// Cells 2 to 6 follow the column order set in LoadData. Changing that order
					// breaks delete, update and BuildRecord.
					selectedId = dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
					establishment = dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
					formatCode = dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
					year = dataGridEx.Rows[e.RowIndex].Cells[5].Value.ToString();
					period = dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();
					DisplaySelection();
					// If the index changes, this fires PeriodCombo_SelectedIndexChanged, which
					// re-reads period from the combo and rewrites the header.
					base.cmbPeriode.SelectedValue = period;
				}
				// The cell value chooses the action: edit mode, deletion after an OK confirmation,
				// or closing the editor.
				if (sValeurCellule == StringResources.StringTable.GetString(17460))
				{
					editMode = StringResources.StringTable.GetString(19300);
					EnableEdition();
				}
				else if (sValeurCellule == StringResources.StringTable.GetString(17480))
				{
					if (System.Windows.Forms.MessageBox.Show(StringResources.StringTable.GetString(19314), StringResources.StringTable.GetString(19424), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK)
					{
						// Deletes by the key column 17502, using the selectedId copied from the
						// clicked row.
						QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SUPPRESSION(StringResources.StringTable.GetString(12554), new string[1]
						{
							StringResources.StringTable.GetString(17502)
						}, new string[1]
						{
							selectedId
						});
						DisableEdition();
						RefreshDG();
					}
				}
				else
				{
					DisableEdition();
				}
			}
			catch
			{
				throw;
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ToolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Only the button whose Tag equals resource 19474 starts a new record. Form_KeyDown's
			// Ctrl+N reuses this path.
			if (e.Button.Tag.ToString() == StringResources.StringTable.GetString(19474))
			{
				editMode = StringResources.StringTable.GetString(19480);
				EnableEdition();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableEdition()
		{
			// New-record mode clears the four amounts and relabels the validate button. Other
			// modes show resource 17460 on it.
			if (editMode == StringResources.StringTable.GetString(19480))
			{
				quateviaButtonValider.Text = StringResources.StringTable.GetString(19494);
				textBoxAmount1.Text = StringResources.StringTable.GetString(18038);
				textBoxAmount2.Text = StringResources.StringTable.GetString(18038);
				textBoxAmount3.Text = StringResources.StringTable.GetString(18038);
				textBoxAmount4.Text = StringResources.StringTable.GetString(18038);
			}
			else
			{
				quateviaButtonValider.Text = StringResources.StringTable.GetString(17460);
			}
			// panel2.Enabled also gates Ctrl+S in Form_KeyDown.
			panel2.Enabled = true;
			quateviaButtonValider.Visible = true;
			quateviaButtonAnnuler.Visible = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableEdition()
		{
			panel2.Enabled = false;
			quateviaButtonValider.Visible = false;
			quateviaButtonAnnuler.Visible = false;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Lays out the inherited controls and two group boxes of two amount boxes each. It wires
		/// search, validate, cancel, Enter in the search box, the toolbar, grid cell clicks, the
		/// visualisation period combo and the form's KeyDown. The amount boxes are named with the
		/// same column resources (17530 to 17618) used in the insert and update field lists;
		/// cmbPeriode's handler is attached in the constructor instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(Frmbphn_conso));
			labelHeader = new QUATEVIALabel();
			groupBox1 = new System.Windows.Forms.GroupBox();
			labelAmount2 = new QUATEVIALabel();
			labelAmount1 = new QUATEVIALabel();
			textBoxAmount1 = new QUATEVIATextboxMontant();
			textBoxAmount2 = new QUATEVIATextboxMontant();
			groupBox2 = new System.Windows.Forms.GroupBox();
			labelAmount4 = new QUATEVIALabel();
			labelAmount3 = new QUATEVIALabel();
			textBoxAmount3 = new QUATEVIATextboxMontant();
			textBoxAmount4 = new QUATEVIATextboxMontant();
			panel1.SuspendLayout();
			panelDataGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dsQUATEVIA).BeginInit();
			panel2.SuspendLayout();
			groupBox1.SuspendLayout();
			groupBox2.SuspendLayout();
			SuspendLayout();
			quateviaLabTitre.Size = new System.Drawing.Size(758, 50);
			quateviaComboBoxFiltre.Location = new System.Drawing.Point(256, 0);
			quateviaButtonRechercher.Location = new System.Drawing.Point(524, 2);
			quateviaButtonRechercher.Click += new EventHandler(SearchButton_Click);
			quateviaButtonValider.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			quateviaButtonValider.Location = new System.Drawing.Point(285, 285);
			quateviaButtonValider.TabIndex = 12;
			quateviaButtonValider.Click += new EventHandler(ValidateButton_Click);
			quateviaButtonAnnuler.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			quateviaButtonAnnuler.Location = new System.Drawing.Point(389, 285);
			quateviaButtonAnnuler.TabIndex = 0;
			quateviaButtonAnnuler.TabStop = false;
			quateviaButtonAnnuler.Click += new EventHandler(CancelButton_Click);
			QUATEVIATextbox.Location = new System.Drawing.Point(1, 301);
			QUATEVIATextbox.MaxLength = 10;
			QUATEVIATextbox.Size = new System.Drawing.Size(16, 20);
			QUATEVIATextbox.TabIndex = 2;
			QUATEVIATextbox.TabStop = false;
			QUATEVIATextbox.Visible = false;
			QUATEVIAComboBox.BackColor = System.Drawing.Color.Aqua;
			QUATEVIAComboBox.Location = new System.Drawing.Point(-2, 294);
			QUATEVIAComboBox.Size = new System.Drawing.Size(20, 22);
			QUATEVIAComboBox.TabIndex = 1;
			QUATEVIAComboBox.Visible = false;
			imageListSupp.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringResources.StringTable.GetString(19526));
			imageListSupp.Images.SetKeyName(0, StringResources.StringTable.GetString(19562));
			imageListModif.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringResources.StringTable.GetString(19580));
			imageListModif.Images.SetKeyName(0, StringResources.StringTable.GetString(19562));
			label1.Location = new System.Drawing.Point(-5, 300);
			label1.Size = new System.Drawing.Size(80, 20);
			label1.Text = StringResources.StringTable.GetString(19562);
			label1.Visible = false;
			label2.Location = new System.Drawing.Point(-5, 294);
			label2.Size = new System.Drawing.Size(104, 32);
			label2.Text = StringResources.StringTable.GetString(19562);
			label2.Visible = false;
			textBoxRecherche.Location = new System.Drawing.Point(446, 2);
			textBoxRecherche.MaxLength = 20;
			textBoxRecherche.KeyDown += new System.Windows.Forms.KeyEventHandler(TextBoxSearch_KeyDown);
			panel1.Location = new System.Drawing.Point(0, 553);
			panel1.Size = new System.Drawing.Size(758, 27);
			quateviaLabelNbResultats.Location = new System.Drawing.Point(614, 6);
			panelDataGrid.Location = new System.Drawing.Point(2, 379);
			panelDataGrid.Size = new System.Drawing.Size(746, 170);
			_toolBar1.Size = new System.Drawing.Size(160, 42);
			_toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
			panel2.Controls.Add(groupBox2);
			panel2.Controls.Add(labelHeader);
			panel2.Controls.Add(groupBox1);
			panel2.Size = new System.Drawing.Size(746, 320);
			panel2.Controls.SetChildIndex(QUATEVIATextbox, 0);
			panel2.Controls.SetChildIndex(QUATEVIAComboBox, 0);
			panel2.Controls.SetChildIndex(label1, 0);
			panel2.Controls.SetChildIndex(label2, 0);
			panel2.Controls.SetChildIndex(groupBox1, 0);
			panel2.Controls.SetChildIndex(labelHeader, 0);
			panel2.Controls.SetChildIndex(cmbPeriode, 0);
			panel2.Controls.SetChildIndex(labelPeriode, 0);
			panel2.Controls.SetChildIndex(quateviaButtonAnnuler, 0);
			panel2.Controls.SetChildIndex(quateviaButtonValider, 0);
			panel2.Controls.SetChildIndex(groupBox2, 0);
			dataGridEx.Size = new System.Drawing.Size(742, 166);
			dataGridEx.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(DataGrid_CellClick);
			cmbPeriode.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 9f, System.Drawing.FontStyle.Bold);
			cmbPeriode.Location = new System.Drawing.Point(285, 37);
			cmbPeriode.Size = new System.Drawing.Size(120, 23);
			cmbPeriode.TabIndex = 12;
			labelPeriode.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelPeriode.Location = new System.Drawing.Point(240, 43);
			quateviaCBPeriodeVisu.Location = new System.Drawing.Point(150, 0);
			quateviaCBPeriodeVisu.SelectedIndexChanged += new EventHandler(PeriodVisuCombo_SelectedIndexChanged);
			labelPeriodeVisu.Location = new System.Drawing.Point(94, 0);
			labelHeader.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			labelHeader.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelHeader.ForeColor = System.Drawing.Color.Navy;
			labelHeader.Location = new System.Drawing.Point(3, -2);
			labelHeader.Name = StringResources.StringTable.GetString(19636);
			labelHeader.Size = new System.Drawing.Size(730, 40);
			labelHeader.TabIndex = 95;
			labelHeader.Text = StringResources.StringTable.GetString(19666);
			labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			groupBox1.Controls.Add(labelAmount2);
			groupBox1.Controls.Add(labelAmount1);
			groupBox1.Controls.Add(textBoxAmount1);
			groupBox1.Controls.Add(textBoxAmount2);
			groupBox1.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			groupBox1.Location = new System.Drawing.Point(40, 66);
			groupBox1.Name = StringResources.StringTable.GetString(784);
			groupBox1.Size = new System.Drawing.Size(650, 100);
			groupBox1.TabIndex = 96;
			groupBox1.TabStop = false;
			groupBox1.Text = StringResources.StringTable.GetString(19690);
			labelAmount2.AutoSize = true;
			labelAmount2.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelAmount2.ForeColor = System.Drawing.SystemColors.ControlText;
			labelAmount2.Location = new System.Drawing.Point(85, 60);
			labelAmount2.Name = StringResources.StringTable.GetString(19878);
			labelAmount2.Size = new System.Drawing.Size(342, 13);
			labelAmount2.TabIndex = 0;
			labelAmount2.Text = StringResources.StringTable.GetString(19902);
			labelAmount1.Anchor = System.Windows.Forms.AnchorStyles.None;
			labelAmount1.AutoSize = true;
			labelAmount1.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelAmount1.ForeColor = System.Drawing.SystemColors.ControlText;
			labelAmount1.Location = new System.Drawing.Point(85, 31);
			labelAmount1.Name = StringResources.StringTable.GetString(19666);
			labelAmount1.Size = new System.Drawing.Size(265, 13);
			labelAmount1.TabIndex = 0;
			labelAmount1.Text = StringResources.StringTable.GetString(20020);
			textBoxAmount1.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			textBoxAmount1.Location = new System.Drawing.Point(480, 24);
			textBoxAmount1.MaxLength = 10;
			textBoxAmount1.Name = StringResources.StringTable.GetString(17530);
			textBoxAmount1.Size = new System.Drawing.Size(80, 20);
			textBoxAmount1.TabIndex = 2;
			textBoxAmount1.Text = StringResources.StringTable.GetString(18038);
			textBoxAmount2.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			textBoxAmount2.Location = new System.Drawing.Point(480, 53);
			textBoxAmount2.MaxLength = 10;
			textBoxAmount2.Name = StringResources.StringTable.GetString(17560);
			textBoxAmount2.Size = new System.Drawing.Size(80, 20);
			textBoxAmount2.TabIndex = 3;
			textBoxAmount2.Text = StringResources.StringTable.GetString(18038);
			groupBox2.Controls.Add(labelAmount4);
			groupBox2.Controls.Add(labelAmount3);
			groupBox2.Controls.Add(textBoxAmount3);
			groupBox2.Controls.Add(textBoxAmount4);
			groupBox2.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			groupBox2.Location = new System.Drawing.Point(40, 176);
			groupBox2.Name = StringResources.StringTable.GetString(20116);
			groupBox2.Size = new System.Drawing.Size(650, 100);
			groupBox2.TabIndex = 97;
			groupBox2.TabStop = false;
			groupBox2.Text = StringResources.StringTable.GetString(20138);
			labelAmount4.AutoSize = true;
			labelAmount4.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelAmount4.ForeColor = System.Drawing.SystemColors.ControlText;
			labelAmount4.Location = new System.Drawing.Point(85, 58);
			labelAmount4.Name = StringResources.StringTable.GetString(20328);
			labelAmount4.Size = new System.Drawing.Size(342, 13);
			labelAmount4.TabIndex = 0;
			labelAmount4.Text = StringResources.StringTable.GetString(19902);
			labelAmount3.Anchor = System.Windows.Forms.AnchorStyles.None;
			labelAmount3.AutoSize = true;
			labelAmount3.Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			labelAmount3.ForeColor = System.Drawing.SystemColors.ControlText;
			labelAmount3.Location = new System.Drawing.Point(85, 29);
			labelAmount3.Name = StringResources.StringTable.GetString(20352);
			labelAmount3.Size = new System.Drawing.Size(265, 13);
			labelAmount3.TabIndex = 0;
			labelAmount3.Text = StringResources.StringTable.GetString(20020);
			textBoxAmount3.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			textBoxAmount3.Location = new System.Drawing.Point(480, 22);
			textBoxAmount3.MaxLength = 10;
			textBoxAmount3.Name = StringResources.StringTable.GetString(17588);
			textBoxAmount3.Size = new System.Drawing.Size(80, 20);
			textBoxAmount3.TabIndex = 2;
			textBoxAmount3.Text = StringResources.StringTable.GetString(18038);
			textBoxAmount4.Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			textBoxAmount4.Location = new System.Drawing.Point(480, 51);
			textBoxAmount4.MaxLength = 10;
			textBoxAmount4.Name = StringResources.StringTable.GetString(17618);
			textBoxAmount4.Size = new System.Drawing.Size(80, 20);
			textBoxAmount4.TabIndex = 3;
			textBoxAmount4.Text = StringResources.StringTable.GetString(18038);
			AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			base.ClientSize = new System.Drawing.Size(758, 579);
			Name = StringResources.StringTable.GetString(20376);
			KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			panelDataGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)dsQUATEVIA).EndInit();
			panel2.ResumeLayout(false);
			panel2.PerformLayout();
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateButton_Click(object sender, EventArgs e)
		{
			// The uniqueness field list and value list both hold the single resource 20406.
			string[] tValeursUniques = new string[1]
			{
				StringResources.StringTable.GetString(20406)
			};
			string[] tChampsUniques = new string[1]
			{
				StringResources.StringTable.GetString(20406)
			};
			string sNomTable = StringResources.StringTable.GetString(12554);
			// The validation file path is the application path plus the app setting keyed by the
			// current formatCode.
			string fichier = util._PathApplication + ConfigurationManager.AppSettings[formatCode];
			// Concatenates the table name with the current year and period for the uniqueness
			// check.
			string strRequeteIndex = StringResources.StringTable.GetString(20422) + sNomTable + StringResources.StringTable.GetString(20440) + sNomTable + StringResources.StringTable.GetString(20500) + year + StringResources.StringTable.GetString(20524) + sNomTable + StringResources.StringTable.GetString(20540) + period + StringResources.StringTable.GetString(20568);
			try
			{
				// Any exception from this point on ends in the message box below, so nothing later
				// in the try block runs once a check throws.
				util.SaisieValide(fichier, BuildRecord());
				if (editMode == StringResources.StringTable.GetString(19480))
				{
					// For a new record, the last argument is resource 20590. The update branch
					// passes selectedId instead.
					util.TestUnicite(tChampsUniques, tValeursUniques, sNomTable, StringResources.StringTable.GetString(20574), strRequeteIndex, StringResources.StringTable.GetString(20590));
					QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_AJOUT(StringResources.StringTable.GetString(12554), new string[8]
					{
						StringResources.StringTable.GetString(16636),
						StringResources.StringTable.GetString(17514),
						StringResources.StringTable.GetString(16652),
						StringResources.StringTable.GetString(16666),
						StringResources.StringTable.GetString(17530),
						StringResources.StringTable.GetString(17560),
						StringResources.StringTable.GetString(17588),
						StringResources.StringTable.GetString(17618)
					}, new string[8]
					{
						establishment,
						formatCode,
						year,
						period,
						util.Montant(textBoxAmount1.Text),
						util.Montant(textBoxAmount2.Text),
						util.Montant(textBoxAmount3.Text),
						util.Montant(textBoxAmount4.Text)
					});
					// After an insert, editMode is still the new-record value, so EnableEdition
					// clears the boxes for the next entry and the panel stays open.
					EnableEdition();
					RefreshDG();
				}
				else
				{
					util.TestUnicite(tChampsUniques, tValeursUniques, sNomTable, StringResources.StringTable.GetString(20574), strRequeteIndex, selectedId);
					// The update changes only the period and the four amounts of the selectedId
					// row; establishment, format and year stay as stored.
					QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_MODIFICATION(StringResources.StringTable.GetString(12554), new string[1]
					{
						StringResources.StringTable.GetString(17502)
					}, new string[1]
					{
						selectedId
					}, new string[5]
					{
						StringResources.StringTable.GetString(16666),
						StringResources.StringTable.GetString(17530),
						StringResources.StringTable.GetString(17560),
						StringResources.StringTable.GetString(17588),
						StringResources.StringTable.GetString(17618)
					}, new string[5]
					{
						period,
						util.Montant(textBoxAmount1.Text),
						util.Montant(textBoxAmount2.Text),
						util.Montant(textBoxAmount3.Text),
						util.Montant(textBoxAmount4.Text)
					});
					DisableEdition();
					RefreshDG();
				}
			}
			catch (Exception ex)
			{
				// Shows the innermost exception message under resource 20604.
				System.Windows.Forms.MessageBox.Show(StringResources.StringTable.GetString(20604) + Environment.NewLine + ex.GetBaseException().Message, StringResources.StringTable.GetString(1716), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CancelButton_Click(object sender, EventArgs e)
		{
			DisableEdition();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PeriodCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Takes period from the combo so that a later insert, update or BuildRecord uses it.
			period = base.cmbPeriode.SelectedValue.ToString();
			labelHeader.Text = StringResources.StringTable.GetString(18044) + establishment + StringResources.StringTable.GetString(18072) + year + StringResources.StringTable.GetString(18100) + period + StringResources.StringTable.GetString(18132);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string BuildRecord()
		{
			string sLigne = string.Empty;
			// Fixed widths: establishment 9, format 3, year 4 and period 2, padded on the right,
			// then four amounts padded on the left to 10, for 58 characters in all. Longer values
			// are not cut and shift the fields after them; a period of 3 becomes "3 " and an
			// amount of 1250 becomes six spaces then 1250.
			sLigne = sLigne + establishment.PadRight(9) + formatCode.PadRight(3) + year.PadRight(4) + period.PadRight(2);
			sLigne += util.Montant(textBoxAmount1.Text).PadLeft(10);
			sLigne += util.Montant(textBoxAmount2.Text).PadLeft(10);
			sLigne += util.Montant(textBoxAmount3.Text).PadLeft(10);
			return sLigne + util.Montant(textBoxAmount4.Text).PadLeft(10);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PeriodVisuCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Changing the visualisation period reruns the search, which falls back to
			// _PERIODEVISU when the search box is empty.
			SearchButton_Click(this, EventArgs.Empty);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+N simulates a toolbar click on toolBarButtonNouveau, so it enters new-record
			// mode only if that button's Tag matches resource 19474.
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.N)
			{
				ToolBar_ButtonClick(_toolBar1, new System.Windows.Forms.ToolBarButtonClickEventArgs(toolBarButtonNouveau));
			}
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.S && panel2.Enabled)
			{
				// Ctrl+S saves only in entry mode, while the edit panel is open.
				ValidateButton_Click(this, EventArgs.Empty);
			}
			// F5 reruns the last query in _sql.
			if (e.KeyCode == System.Windows.Forms.Keys.F5)
			{
				RefreshDG();
			}
		}
	}
}
