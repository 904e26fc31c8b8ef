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
        private string editMode;
        private string establishment;
        private string formatCode;
        private string year;
        private string period;
        private string selectedId;
        [MethodImpl(MethodImplOptions.NoInlining)]
		public Frmbphn_conso()
		{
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
				DataRow dataRow = util.RechInfosFormat(StringResources.StringTable.GetString(12554), util._PathApplication + ConfigurationManager.AppSettings[StringResources.StringTable.GetString(16568)], StringResources.StringTable.GetString(16596), StringResources.StringTable.GetString(16614));
				formatCode = dataRow.ItemArray[3].ToString();
				establishment = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16636));
				year = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16652));
				period = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16666));
				base._PERIODEVISU = period;
				base.cmbPeriode = (QUATEVIAComboBox)util.LoadRefBDFichSup(base.cmbPeriode, StringResources.StringTable.GetString(16684), StringResources.StringTable.GetString(16774), StringResources.StringTable.GetString(16786));
				string text = databaseProcessor.RechBDDParamByNom(StringResources.StringTable.GetString(16804));
				((ComboBox)base.cmbPeriode).SelectedValue = text;
				((ComboBox)base.cmbPeriode).SelectedIndexChanged += new EventHandler(PeriodCombo_SelectedIndexChanged);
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
				_sql = StringResources.StringTable.GetString(16822);
				dsQUATEVIA = QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SEL_DS(_sql, StringResources.StringTable.GetString(17442));
				((ComboBox)quateviaComboBoxFiltre).DataSource = filterLabels;
				base.RemplirDataGridView((DataGridView)dataGridEx, dsQUATEVIA, new string[11]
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
				((Control)quateviaLabelNbResultats).Text = dsQUATEVIA.Tables[0].Rows.Count + StringResources.StringTable.GetString(18002);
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
			if (dataGridEx.CurrentRow == null)
			{
				((Control)textBoxAmount1).Text = StringResources.StringTable.GetString(18038);
				((Control)textBoxAmount2).Text = StringResources.StringTable.GetString(18038);
				((Control)textBoxAmount3).Text = StringResources.StringTable.GetString(18038);
				((Control)textBoxAmount4).Text = StringResources.StringTable.GetString(18038);
			}
			else
			{
				((Control)textBoxAmount1).Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[7].Value.ToString());
				((Control)textBoxAmount2).Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[8].Value.ToString());
				((Control)textBoxAmount3).Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[9].Value.ToString());
				((Control)textBoxAmount4).Text = util.MaskMontant(dataGridEx.CurrentRow.Cells[10].Value.ToString());
			}
			((Control)labelHeader).Text = StringResources.StringTable.GetString(18044) + establishment + StringResources.StringTable.GetString(18072) + year + StringResources.StringTable.GetString(18100) + period + StringResources.StringTable.GetString(18132);
			((Control)labelHeader).Refresh();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshDG()
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				dsQUATEVIA = QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SEL_DS(_sql, StringResources.StringTable.GetString(17442));
				((DataGridView)dataGridEx).DataSource = dsQUATEVIA.Tables[0].DefaultView;
				((Control)quateviaLabelNbResultats).Text = dsQUATEVIA.Tables[0].Rows.Count + StringResources.StringTable.GetString(18002);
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
				if (textBoxRecherche.Text != string.Empty && quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
				{
					_sql = StringResources.StringTable.GetString(18138);
					_sql += filterColumns[quateviaComboBoxFiltre.SelectedIndex];
					_sql = _sql + StringResources.StringTable.GetString(18580) + textBoxRecherche.Text.Replace("'", "''") + StringResources.StringTable.GetString(18602);
				}
				else
				{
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
				string text = string.Empty;
				if (e.RowIndex != -1 && e.ColumnIndex != -1)
				{
					((Control)dataGridEx).Select();
					if (dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == StringResources.StringTable.GetString(19286))
					{
						text = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
					}
					else
					{
						text = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
					}
					selectedId = dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
					establishment = dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
					formatCode = dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
					year = dataGridEx.Rows[e.RowIndex].Cells[5].Value.ToString();
					period = dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();
					DisplaySelection();
					((ComboBox)base.cmbPeriode).SelectedValue = period;
				}
				if (text == StringResources.StringTable.GetString(17460))
				{
					editMode = StringResources.StringTable.GetString(19300);
					EnableEdition();
				}
				else if (text == StringResources.StringTable.GetString(17480))
				{
					if (System.Windows.Forms.MessageBox.Show(StringResources.StringTable.GetString(19314), StringResources.StringTable.GetString(19424), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.OK)
					{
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
			if (e.Button.Tag.ToString() == StringResources.StringTable.GetString(19474))
			{
				editMode = StringResources.StringTable.GetString(19480);
				EnableEdition();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableEdition()
		{
			if (editMode == StringResources.StringTable.GetString(19480))
			{
				((Control)quateviaButtonValider).Text = StringResources.StringTable.GetString(19494);
				((Control)textBoxAmount1).Text = StringResources.StringTable.GetString(18038);
				((Control)textBoxAmount2).Text = StringResources.StringTable.GetString(18038);
				((Control)textBoxAmount3).Text = StringResources.StringTable.GetString(18038);
				((Control)textBoxAmount4).Text = StringResources.StringTable.GetString(18038);
			}
			else
			{
				((Control)quateviaButtonValider).Text = StringResources.StringTable.GetString(17460);
			}
			panel2.Enabled = true;
			((Control)quateviaButtonValider).Visible = true;
			((Control)quateviaButtonAnnuler).Visible = true;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DisableEdition()
		{
			panel2.Enabled = false;
			((Control)quateviaButtonValider).Visible = false;
			((Control)quateviaButtonAnnuler).Visible = false;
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
			((Control)panel1).SuspendLayout();
			((Control)panelDataGrid).SuspendLayout();
			((System.ComponentModel.ISupportInitialize)dsQUATEVIA).BeginInit();
			((Control)panel2).SuspendLayout();
			((Control)groupBox1).SuspendLayout();
			((Control)groupBox2).SuspendLayout();
			SuspendLayout();
			((Control)quateviaLabTitre).Size = new System.Drawing.Size(758, 50);
			((Control)quateviaComboBoxFiltre).Location = new System.Drawing.Point(256, 0);
			((Control)quateviaButtonRechercher).Location = new System.Drawing.Point(524, 2);
			((Control)quateviaButtonRechercher).Click += new EventHandler(SearchButton_Click);
			((Control)quateviaButtonValider).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)quateviaButtonValider).Location = new System.Drawing.Point(285, 285);
			((Control)quateviaButtonValider).TabIndex = 12;
			((Control)quateviaButtonValider).Click += new EventHandler(ValidateButton_Click);
			((Control)quateviaButtonAnnuler).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)quateviaButtonAnnuler).Location = new System.Drawing.Point(389, 285);
			((Control)quateviaButtonAnnuler).TabIndex = 0;
			((Control)quateviaButtonAnnuler).TabStop = false;
			((Control)quateviaButtonAnnuler).Click += new EventHandler(CancelButton_Click);
			((Control)QUATEVIATextbox).Location = new System.Drawing.Point(1, 301);
			((TextBoxBase)QUATEVIATextbox).MaxLength = 10;
			((Control)QUATEVIATextbox).Size = new System.Drawing.Size(16, 20);
			((Control)QUATEVIATextbox).TabIndex = 2;
			((Control)QUATEVIATextbox).TabStop = false;
			((Control)QUATEVIATextbox).Visible = false;
			((Control)QUATEVIAComboBox).BackColor = System.Drawing.Color.Aqua;
			((Control)QUATEVIAComboBox).Location = new System.Drawing.Point(-2, 294);
			((Control)QUATEVIAComboBox).Size = new System.Drawing.Size(20, 22);
			((Control)QUATEVIAComboBox).TabIndex = 1;
			((Control)QUATEVIAComboBox).Visible = false;
			imageListSupp.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringResources.StringTable.GetString(19526));
			imageListSupp.Images.SetKeyName(0, StringResources.StringTable.GetString(19562));
			imageListModif.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringResources.StringTable.GetString(19580));
			imageListModif.Images.SetKeyName(0, StringResources.StringTable.GetString(19562));
			label1.Location = new System.Drawing.Point(-5, 300);
			label1.Size = new System.Drawing.Size(80, 20);
			((Control)label1).Text = StringResources.StringTable.GetString(19562);
			((Control)label1).Visible = false;
			label2.Location = new System.Drawing.Point(-5, 294);
			label2.Size = new System.Drawing.Size(104, 32);
			((Control)label2).Text = StringResources.StringTable.GetString(19562);
			((Control)label2).Visible = false;
			((Control)textBoxRecherche).Location = new System.Drawing.Point(446, 2);
			((TextBoxBase)textBoxRecherche).MaxLength = 20;
			((Control)textBoxRecherche).KeyDown += new System.Windows.Forms.KeyEventHandler(TextBoxSearch_KeyDown);
			((Control)panel1).Location = new System.Drawing.Point(0, 553);
			((Control)panel1).Size = new System.Drawing.Size(758, 27);
			((Control)quateviaLabelNbResultats).Location = new System.Drawing.Point(614, 6);
			((Control)panelDataGrid).Location = new System.Drawing.Point(2, 379);
			((Control)panelDataGrid).Size = new System.Drawing.Size(746, 170);
			((System.Windows.Forms.Control)_toolBar1).Size = new System.Drawing.Size(160, 42);
			_toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
			((Control)panel2).Controls.Add(groupBox2);
			((Control)panel2).Controls.Add(labelHeader);
			((Control)panel2).Controls.Add(groupBox1);
			((Control)panel2).Size = new System.Drawing.Size(746, 320);
			((Control)panel2).Controls.SetChildIndex((Control)QUATEVIATextbox, 0);
			((Control)panel2).Controls.SetChildIndex((Control)QUATEVIAComboBox, 0);
			((Control)panel2).Controls.SetChildIndex((Control)label1, 0);
			((Control)panel2).Controls.SetChildIndex((Control)label2, 0);
			((Control)panel2).Controls.SetChildIndex((Control)groupBox1, 0);
			((Control)panel2).Controls.SetChildIndex((Control)labelHeader, 0);
			((Control)panel2).Controls.SetChildIndex((Control)cmbPeriode, 0);
			((Control)panel2).Controls.SetChildIndex((Control)labelPeriode, 0);
			((Control)panel2).Controls.SetChildIndex((Control)quateviaButtonAnnuler, 0);
			((Control)panel2).Controls.SetChildIndex((Control)quateviaButtonValider, 0);
			((Control)panel2).Controls.SetChildIndex((Control)groupBox2, 0);
			((Control)dataGridEx).Size = new System.Drawing.Size(742, 166);
			dataGridEx.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(DataGrid_CellClick);
			((Control)cmbPeriode).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 9f, System.Drawing.FontStyle.Bold);
			((Control)cmbPeriode).Location = new System.Drawing.Point(285, 37);
			((Control)cmbPeriode).Size = new System.Drawing.Size(120, 23);
			((Control)cmbPeriode).TabIndex = 12;
			((Control)labelPeriode).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)labelPeriode).Location = new System.Drawing.Point(240, 43);
			((Control)quateviaCBPeriodeVisu).Location = new System.Drawing.Point(150, 0);
			((ComboBox)quateviaCBPeriodeVisu).SelectedIndexChanged += new EventHandler(PeriodVisuCombo_SelectedIndexChanged);
			((Control)labelPeriodeVisu).Location = new System.Drawing.Point(94, 0);
			((Control)labelHeader).Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			((Control)labelHeader).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)labelHeader).ForeColor = System.Drawing.Color.Navy;
			((Control)labelHeader).Location = new System.Drawing.Point(3, -2);
			((Control)labelHeader).Name = StringResources.StringTable.GetString(19636);
			((Control)labelHeader).Size = new System.Drawing.Size(730, 40);
			((Control)labelHeader).TabIndex = 95;
			((Control)labelHeader).Text = StringResources.StringTable.GetString(19666);
			labelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			((Control)groupBox1).Controls.Add(labelAmount2);
			((Control)groupBox1).Controls.Add(labelAmount1);
			((Control)groupBox1).Controls.Add(textBoxAmount1);
			((Control)groupBox1).Controls.Add(textBoxAmount2);
			((Control)groupBox1).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)groupBox1).Location = new System.Drawing.Point(40, 66);
			((Control)groupBox1).Name = StringResources.StringTable.GetString(784);
			((Control)groupBox1).Size = new System.Drawing.Size(650, 100);
			((Control)groupBox1).TabIndex = 96;
			groupBox1.TabStop = false;
			((Control)groupBox1).Text = StringResources.StringTable.GetString(19690);
			((Control)labelAmount2).AutoSize = true;
			((Control)labelAmount2).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)labelAmount2).ForeColor = System.Drawing.SystemColors.ControlText;
			((Control)labelAmount2).Location = new System.Drawing.Point(85, 60);
			((Control)labelAmount2).Name = StringResources.StringTable.GetString(19878);
			((Control)labelAmount2).Size = new System.Drawing.Size(342, 13);
			((Control)labelAmount2).TabIndex = 0;
			((Control)labelAmount2).Text = StringResources.StringTable.GetString(19902);
			((Control)labelAmount1).Anchor = System.Windows.Forms.AnchorStyles.None;
			((Control)labelAmount1).AutoSize = true;
			((Control)labelAmount1).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)labelAmount1).ForeColor = System.Drawing.SystemColors.ControlText;
			((Control)labelAmount1).Location = new System.Drawing.Point(85, 31);
			((Control)labelAmount1).Name = StringResources.StringTable.GetString(19666);
			((Control)labelAmount1).Size = new System.Drawing.Size(265, 13);
			((Control)labelAmount1).TabIndex = 0;
			((Control)labelAmount1).Text = StringResources.StringTable.GetString(20020);
			((Control)textBoxAmount1).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)textBoxAmount1).Location = new System.Drawing.Point(480, 24);
			((TextBoxBase)textBoxAmount1).MaxLength = 10;
			((Control)textBoxAmount1).Name = StringResources.StringTable.GetString(17530);
			((Control)textBoxAmount1).Size = new System.Drawing.Size(80, 20);
			((Control)textBoxAmount1).TabIndex = 2;
			((Control)textBoxAmount1).Text = StringResources.StringTable.GetString(18038);
			((Control)textBoxAmount2).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)textBoxAmount2).Location = new System.Drawing.Point(480, 53);
			((TextBoxBase)textBoxAmount2).MaxLength = 10;
			((Control)textBoxAmount2).Name = StringResources.StringTable.GetString(17560);
			((Control)textBoxAmount2).Size = new System.Drawing.Size(80, 20);
			((Control)textBoxAmount2).TabIndex = 3;
			((Control)textBoxAmount2).Text = StringResources.StringTable.GetString(18038);
			((Control)groupBox2).Controls.Add(labelAmount4);
			((Control)groupBox2).Controls.Add(labelAmount3);
			((Control)groupBox2).Controls.Add(textBoxAmount3);
			((Control)groupBox2).Controls.Add(textBoxAmount4);
			((Control)groupBox2).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)groupBox2).Location = new System.Drawing.Point(40, 176);
			((Control)groupBox2).Name = StringResources.StringTable.GetString(20116);
			((Control)groupBox2).Size = new System.Drawing.Size(650, 100);
			((Control)groupBox2).TabIndex = 97;
			groupBox2.TabStop = false;
			((Control)groupBox2).Text = StringResources.StringTable.GetString(20138);
			((Control)labelAmount4).AutoSize = true;
			((Control)labelAmount4).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)labelAmount4).ForeColor = System.Drawing.SystemColors.ControlText;
			((Control)labelAmount4).Location = new System.Drawing.Point(85, 58);
			((Control)labelAmount4).Name = StringResources.StringTable.GetString(20328);
			((Control)labelAmount4).Size = new System.Drawing.Size(342, 13);
			((Control)labelAmount4).TabIndex = 0;
			((Control)labelAmount4).Text = StringResources.StringTable.GetString(19902);
			((Control)labelAmount3).Anchor = System.Windows.Forms.AnchorStyles.None;
			((Control)labelAmount3).AutoSize = true;
			((Control)labelAmount3).Font = new System.Drawing.Font(StringResources.StringTable.GetString(114), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)labelAmount3).ForeColor = System.Drawing.SystemColors.ControlText;
			((Control)labelAmount3).Location = new System.Drawing.Point(85, 29);
			((Control)labelAmount3).Name = StringResources.StringTable.GetString(20352);
			((Control)labelAmount3).Size = new System.Drawing.Size(265, 13);
			((Control)labelAmount3).TabIndex = 0;
			((Control)labelAmount3).Text = StringResources.StringTable.GetString(20020);
			((Control)textBoxAmount3).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)textBoxAmount3).Location = new System.Drawing.Point(480, 22);
			((TextBoxBase)textBoxAmount3).MaxLength = 10;
			((Control)textBoxAmount3).Name = StringResources.StringTable.GetString(17588);
			((Control)textBoxAmount3).Size = new System.Drawing.Size(80, 20);
			((Control)textBoxAmount3).TabIndex = 2;
			((Control)textBoxAmount3).Text = StringResources.StringTable.GetString(18038);
			((Control)textBoxAmount4).Font = new System.Drawing.Font(StringResources.StringTable.GetString(19512), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			((Control)textBoxAmount4).Location = new System.Drawing.Point(480, 51);
			((TextBoxBase)textBoxAmount4).MaxLength = 10;
			((Control)textBoxAmount4).Name = StringResources.StringTable.GetString(17618);
			((Control)textBoxAmount4).Size = new System.Drawing.Size(80, 20);
			((Control)textBoxAmount4).TabIndex = 3;
			((Control)textBoxAmount4).Text = StringResources.StringTable.GetString(18038);
			AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			base.ClientSize = new System.Drawing.Size(758, 579);
			((Form)this).Name = StringResources.StringTable.GetString(20376);
			((System.Windows.Forms.Control)this).KeyDown += new System.Windows.Forms.KeyEventHandler(Form_KeyDown);
			((Control)panel1).ResumeLayout(false);
			((Control)panel1).PerformLayout();
			((Control)panelDataGrid).ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)dsQUATEVIA).EndInit();
			((Control)panel2).ResumeLayout(false);
			((Control)panel2).PerformLayout();
			((Control)groupBox1).ResumeLayout(false);
			((Control)groupBox1).PerformLayout();
			((Control)groupBox2).ResumeLayout(false);
			((Control)groupBox2).PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateButton_Click(object sender, EventArgs e)
		{
			string[] strEmplacementsUnicite = new string[1]
			{
				StringResources.StringTable.GetString(20406)
			};
			string[] strValUnicite = new string[1]
			{
				StringResources.StringTable.GetString(20406)
			};
			string text = StringResources.StringTable.GetString(12554);
			string fichier = util._PathApplication + ConfigurationManager.AppSettings[formatCode];
			string strRequeteIndex = StringResources.StringTable.GetString(20422) + text + StringResources.StringTable.GetString(20440) + text + StringResources.StringTable.GetString(20500) + year + StringResources.StringTable.GetString(20524) + text + StringResources.StringTable.GetString(20540) + period + StringResources.StringTable.GetString(20568);
			try
			{
				util.SaisieValide(fichier, BuildRecord());
				if (editMode == StringResources.StringTable.GetString(19480))
				{
					util.TestUnicite(strValUnicite, strEmplacementsUnicite, text, StringResources.StringTable.GetString(20574), strRequeteIndex, StringResources.StringTable.GetString(20590));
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
						util.Montant(((Control)textBoxAmount1).Text),
						util.Montant(((Control)textBoxAmount2).Text),
						util.Montant(((Control)textBoxAmount3).Text),
						util.Montant(((Control)textBoxAmount4).Text)
					});
					EnableEdition();
					RefreshDG();
				}
				else
				{
					util.TestUnicite(strValUnicite, strEmplacementsUnicite, text, StringResources.StringTable.GetString(20574), strRequeteIndex, selectedId);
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
						util.Montant(((Control)textBoxAmount1).Text),
						util.Montant(((Control)textBoxAmount2).Text),
						util.Montant(((Control)textBoxAmount3).Text),
						util.Montant(((Control)textBoxAmount4).Text)
					});
					DisableEdition();
					RefreshDG();
				}
			}
			catch (Exception ex)
			{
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
			period = ((ComboBox)base.cmbPeriode).SelectedValue.ToString();
			((Control)labelHeader).Text = StringResources.StringTable.GetString(18044) + establishment + StringResources.StringTable.GetString(18072) + year + StringResources.StringTable.GetString(18100) + period + StringResources.StringTable.GetString(18132);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string BuildRecord()
		{
			string text = string.Empty;
			text = text + establishment.PadRight(9) + formatCode.PadRight(3) + year.PadRight(4) + period.PadRight(2);
			text += util.Montant(((Control)textBoxAmount1).Text).PadLeft(10);
			text += util.Montant(((Control)textBoxAmount2).Text).PadLeft(10);
			text += util.Montant(((Control)textBoxAmount3).Text).PadLeft(10);
			return text + util.Montant(((Control)textBoxAmount4).Text).PadLeft(10);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PeriodVisuCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			SearchButton_Click(this, EventArgs.Empty);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.N)
			{
				ToolBar_ButtonClick(_toolBar1, new System.Windows.Forms.ToolBarButtonClickEventArgs(toolBarButtonNouveau));
			}
			if (e.Control && e.KeyCode == System.Windows.Forms.Keys.S && panel2.Enabled)
			{
				// Ctrl+S saves only in entry mode, while the edit panel is open.
				ValidateButton_Click(this, EventArgs.Empty);
			}
			if (e.KeyCode == System.Windows.Forms.Keys.F5)
			{
				RefreshDG();
			}
		}
	}
}
