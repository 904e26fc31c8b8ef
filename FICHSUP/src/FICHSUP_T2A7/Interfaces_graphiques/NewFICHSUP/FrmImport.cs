/*
 * Windows Forms dialog that loads one supplementary data file into the database for a chosen
 * Finess value, year and period. On load it reads default values from database parameters and
 * fills the year, period and file-type combo boxes. Event handlers keep the string fields
 * sTmpFiness, sTmpPeriodicite and sTmpAnnee in step with the controls; every later check and SQL
 * filter reads those fields, not the controls. Validating runs btnValider, which calls
 * ReinitRepertoire, SelectForSTC and CTrtBDFichSuppmi in that order. CTrtBDFichSuppmi reshapes the
 * file, checks format and periods, logs results and fills a staging table. Once the user has read
 * the log and confirmed, ValidationBDD merges the staged rows through GroupTable.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.DESIGN;
using QUATEVIADesign;
using ePOP;
using FICHSUP.BDD;
using FICHSUP.Format;
using FICHSUP.metier;
using FICHSUP_T2A7.Classe;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
	/// <summary>
	/// Dialog built on FrmFS; it places and wires the inherited Valider and Annuler buttons and the
	/// title label in InitializeComponent, and keeps the user's choices in string fields shared by
	/// every step of the import.
	/// </summary>
	public class FrmImport : FrmFS
	{
		private IContainer components;

		private Label label2;

		private Label label3;

		private Label label6;

		private QUATEVIAComboBox cboAnnee;

		private QUATEVIAComboBox cboPeriode;

		private RadioButton rbDATE;

		private GroupBox grpSelFicListe;
		/// <summary>
		/// Helper created in the constructor before GestionChargement runs; it supplies the work
		/// path, the database processor and the query and log helpers that all later steps use.
		/// </summary>
		private Util _oUtil;
		private QUATEVIALabel lblNbrPMSI;

		private Label label7;

		private QUATEVIAComboBox cboSelFicListe;

		private Button btnAnf;

		private QUATEVIATextbox txtImport;

		private Label label1;

		private GroupBox grpFmt;

		private RadioButton rbFmtV1b;

		private RadioButton rbFmtV2;

		private RadioButton rbFmtV3;
		/// <summary>
		/// Root prefix; each relative path read from AppSettings is appended to it.
		/// </summary>
		private string sPathWorkApp;
		/// <summary>
		/// Product name, a separator and the helper's version, passed to every cartouche and log
		/// writer.
		/// </summary>
		private string sPathTestApp;
		/// <summary>
		/// Checker used twice per import: once for the Finess and year value, once for line-by-line
		/// validation of the file.
		/// </summary>
		private FormatChecker oFmtFichSup;
		/// <summary>
		/// Used to reset directories, append one log file to another, delete files and test list
		/// membership.
		/// </summary>
		private CFonctions oMet;
		/// <summary>
		/// Taken from _oUtil in GestionChargement; reads database parameters, bulk-imports files
		/// and runs free SQL.
		/// </summary>
		private DatabaseProcessor oTrtBD;
		/// <summary>
		/// Mirror of txtFiness.Text, updated on every text change; it feeds the cartouche, the
		/// checks and each SQL filter.
		/// </summary>
		private string sTmpFiness;
		/// <summary>
		/// Selected period value: set at load and on each period change, used in SQL filters and as
		/// the loop bound in SupprimeRefOd.
		/// </summary>
		private string sTmpPeriodicite;
		/// <summary>
		/// Selected year value: set at load and on each year change.
		/// </summary>
		private string sTmpAnnee;
		/// <summary>
		/// Path of the main log that each step appends to and that is opened for the user; its
		/// variants add a suffix to this path, and its directory is reset on each run.
		/// </summary>
		private string sPathFicSup;
		private QUATEVIATextbox txtFiness;

		private RadioButton rbFiness;
		/// <summary>
		/// Compared in SupprimeRefOd with the period parameter name: when equal, only the selected
		/// period is purged, otherwise every period from 0 up to it. After construction it is only
		/// ever assigned that value.
		/// </summary>
		private string sprSelFmt;

		/// <summary>
		/// Order matters: controls must exist before GestionChargement fills them, _oUtil must
		/// exist before paths and data are read, and tooltips are set last so they show the loaded
		/// texts.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FrmImport()
		{
			components = null;
			sprSelFmt = StringResources.StringTable.Get(46640);
			try
			{
				InitializeComponent();
				_oUtil = new Util();
				sPathWorkApp = _oUtil._PathWorkApp;
				GestionChargement();
				AjoutToolTip();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Disposes the designer components, then the base form.
		/// </summary>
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
		/// Builds and places the controls. rbDATE and rbFmtV2 start checked, rbFiness starts
		/// disabled, and txtFiness takes at most 9 characters in upper case. Each handler is
		/// attached after its control's initial value is set, so those assignments raise no event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FrmImport));
			label2 = new Label();
			label3 = new Label();
			label6 = new Label();
			cboAnnee = new QUATEVIAComboBox();
			cboPeriode = new QUATEVIAComboBox();
			rbDATE = new RadioButton();
			grpSelFicListe = new GroupBox();
			rbFiness = new RadioButton();
			cboSelFicListe = new QUATEVIAComboBox();
			lblNbrPMSI = new QUATEVIALabel();
			label7 = new Label();
			txtImport = new QUATEVIATextbox();
			btnAnf = new Button();
			label1 = new Label();
			grpFmt = new GroupBox();
			rbFmtV2 = new RadioButton();
			rbFmtV1b = new RadioButton();
			rbFmtV3 = new RadioButton();
			txtFiness = new QUATEVIATextbox();
			grpSelFicListe.SuspendLayout();
			grpFmt.SuspendLayout();
			SuspendLayout();
			quateviaButtonValider.Location = new Point(160, 315);
			quateviaButtonValider.TabIndex = 9;
			quateviaButtonValider.Text = StringResources.StringTable.Get(12024);
			quateviaButtonValider.Click += btnValider_Click;
			quateviaButtonAnnuler.Location = new Point(264, 315);
			quateviaButtonAnnuler.TabIndex = 10;
			quateviaButtonAnnuler.Click += btnAnnuler_Click;
			quateviaLabelTitre.Size = new Size(554, 24);
			label2.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label2.Location = new Point(5, 43);
			label2.Name = StringResources.StringTable.Get(806);
			label2.Size = new Size(64, 32);
			label2.TabIndex = 80;
			label2.Text = StringResources.StringTable.Get(46652);
			label2.TextAlign = ContentAlignment.MiddleLeft;
			label3.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label3.Location = new Point(337, 43);
			label3.Name = StringResources.StringTable.Get(46674);
			label3.Size = new Size(55, 32);
			label3.TabIndex = 82;
			label3.Text = StringResources.StringTable.Get(16550);
			label3.TextAlign = ContentAlignment.MiddleLeft;
			label6.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label6.Location = new Point(180, 43);
			label6.Name = StringResources.StringTable.Get(28428);
			label6.Size = new Size(45, 32);
			label6.TabIndex = 84;
			label6.Text = StringResources.StringTable.Get(16536);
			label6.TextAlign = ContentAlignment.MiddleLeft;
			cboAnnee.Font = new Font(StringResources.StringTable.Get(19512), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			cboAnnee.Location = new Point(231, 48);
			cboAnnee.Name = StringResources.StringTable.Get(46690);
			cboAnnee.Size = new Size(96, 24);
			cboAnnee.TabIndex = 1;
			cboAnnee.Text = StringResources.StringTable.Get(46690);
			cboAnnee.SelectedIndexChanged += cboAnnee_SelectedIndexChanged;
			cboPeriode.Font = new Font(StringResources.StringTable.Get(19512), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			cboPeriode.Location = new Point(393, 46);
			cboPeriode.Name = StringResources.StringTable.Get(46710);
			cboPeriode.Size = new Size(149, 24);
			cboPeriode.TabIndex = 2;
			cboPeriode.Text = StringResources.StringTable.Get(46710);
			cboPeriode.SelectedIndexChanged += cboTypePeriode_SelectedIndexChanged;
			rbDATE.Checked = true;
			rbDATE.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			rbDATE.Location = new Point(10, 26);
			rbDATE.Name = StringResources.StringTable.Get(46734);
			rbDATE.Size = new Size(104, 16);
			rbDATE.TabIndex = 3;
			rbDATE.TabStop = true;
			rbDATE.Text = StringResources.StringTable.Get(46766);
			rbDATE.CheckedChanged += rbDATE_CheckedChanged;
			grpSelFicListe.Controls.Add(rbFiness);
			grpSelFicListe.Controls.Add(rbDATE);
			grpSelFicListe.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			grpSelFicListe.Location = new Point(8, 97);
			grpSelFicListe.Name = StringResources.StringTable.Get(784);
			grpSelFicListe.Size = new Size(119, 56);
			grpSelFicListe.TabIndex = 88;
			grpSelFicListe.TabStop = false;
			grpSelFicListe.Text = StringResources.StringTable.Get(46792);
			rbFiness.Enabled = false;
			rbFiness.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			rbFiness.Location = new Point(10, 27);
			rbFiness.Name = StringResources.StringTable.Get(46826);
			rbFiness.Size = new Size(104, 16);
			rbFiness.TabIndex = 3;
			rbFiness.Text = StringResources.StringTable.Get(46858);
			rbFiness.CheckedChanged += rbFiness_CheckedChanged;
			cboSelFicListe.Font = new Font(StringResources.StringTable.Get(19512), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			cboSelFicListe.Location = new Point(231, 99);
			cboSelFicListe.Name = StringResources.StringTable.Get(46874);
			cboSelFicListe.Size = new Size(311, 24);
			cboSelFicListe.TabIndex = 5;
			cboSelFicListe.SelectedIndexChanged += cboSelFicListe_SelectedIndexChanged;
			lblNbrPMSI.Font = new Font(StringResources.StringTable.Get(114), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblNbrPMSI.ForeColor = Color.Lavender;
			lblNbrPMSI.Location = new Point(24, 336);
			lblNbrPMSI.Name = StringResources.StringTable.Get(19666);
			lblNbrPMSI.Size = new Size(40, 23);
			lblNbrPMSI.TabIndex = 73;
			label7.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label7.Location = new Point(134, 97);
			label7.Name = StringResources.StringTable.Get(46924);
			label7.Size = new Size(105, 31);
			label7.TabIndex = 80;
			label7.Text = StringResources.StringTable.Get(46792);
			label7.TextAlign = ContentAlignment.MiddleLeft;
			txtImport.Font = new Font(StringResources.StringTable.Get(19512), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			txtImport.Location = new Point(231, 129);
			txtImport.Name = StringResources.StringTable.Get(46940);
			txtImport.Size = new Size(282, 22);
			txtImport.TabIndex = 6;
			txtImport.MouseHover += txtImport_MouseHover;
			btnAnf.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			btnAnf.Location = new Point(519, 128);
			btnAnf.Name = StringResources.StringTable.Get(46986);
			btnAnf.Size = new Size(24, 22);
			btnAnf.TabIndex = 89;
			btnAnf.TabStop = false;
			btnAnf.Text = StringResources.StringTable.Get(47010);
			btnAnf.Click += btnPath_Click;
			label1.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label1.Location = new Point(133, 128);
			label1.Name = StringResources.StringTable.Get(47020);
			label1.Size = new Size(106, 27);
			label1.TabIndex = 80;
			label1.Text = StringResources.StringTable.Get(47036);
			label1.TextAlign = ContentAlignment.MiddleLeft;
			grpFmt.Controls.Add(rbFmtV2);
			grpFmt.Controls.Add(rbFmtV1b);
			grpFmt.Controls.Add(rbFmtV3);
			grpFmt.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			grpFmt.Location = new Point(8, 176);
			grpFmt.Name = StringResources.StringTable.Get(20116);
			grpFmt.Size = new Size(535, 112);
			grpFmt.TabIndex = 88;
			grpFmt.TabStop = false;
			grpFmt.Text = StringResources.StringTable.Get(47068);
			rbFmtV2.Checked = true;
			rbFmtV2.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			rbFmtV2.Location = new Point(8, 21);
			rbFmtV2.Name = StringResources.StringTable.Get(47108);
			rbFmtV2.Size = new Size(456, 16);
			rbFmtV2.TabIndex = 7;
			rbFmtV2.TabStop = true;
			rbFmtV2.Text = StringResources.StringTable.Get(47144);
			rbFmtV1b.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			rbFmtV1b.Location = new Point(8, 51);
			rbFmtV1b.Name = StringResources.StringTable.Get(47280);
			rbFmtV1b.Size = new Size(456, 16);
			rbFmtV1b.TabIndex = 8;
			rbFmtV1b.Text = StringResources.StringTable.Get(47318);
			rbFmtV3.Font = new Font(StringResources.StringTable.Get(114), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			rbFmtV3.Location = new Point(8, 81);
			rbFmtV3.Name = StringResources.StringTable.Get(47478);
			rbFmtV3.Size = new Size(456, 16);
			rbFmtV3.TabIndex = 9;
			rbFmtV3.Text = StringResources.StringTable.Get(47514);
			txtFiness.CharacterCasing = CharacterCasing.Upper;
			txtFiness.Font = new Font(StringResources.StringTable.Get(19512), 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
			txtFiness.Location = new Point(74, 48);
			txtFiness.MaxLength = 9;
			txtFiness.Name = StringResources.StringTable.Get(47634);
			txtFiness.Size = new Size(96, 22);
			txtFiness.TabIndex = 0;
			txtFiness.Text = StringResources.StringTable.Get(47656);
			txtFiness.TextChanged += txtFiness_TextChanged;
			txtFiness.Validating += txtFiness_Validating;
			base.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(554, 352);
			base.Controls.Add(txtFiness);
			base.Controls.Add(btnAnf);
			base.Controls.Add(lblNbrPMSI);
			base.Controls.Add(grpSelFicListe);
			base.Controls.Add(cboAnnee);
			base.Controls.Add(label6);
			base.Controls.Add(label3);
			base.Controls.Add(label2);
			base.Controls.Add(cboPeriode);
			base.Controls.Add(cboSelFicListe);
			base.Controls.Add(label7);
			base.Controls.Add(txtImport);
			base.Controls.Add(label1);
			base.Controls.Add(grpFmt);
			base.Icon = (Icon)componentResourceManager.GetObject(StringResources.StringTable.Get(1122));
			MaximumSize = new Size(570, 390);
			MinimumSize = new Size(570, 390);
			base.Name = StringResources.StringTable.Get(47678);
			base.Controls.SetChildIndex(grpFmt, 0);
			base.Controls.SetChildIndex(label1, 0);
			base.Controls.SetChildIndex(txtImport, 0);
			base.Controls.SetChildIndex(label7, 0);
			base.Controls.SetChildIndex(cboSelFicListe, 0);
			base.Controls.SetChildIndex(cboPeriode, 0);
			base.Controls.SetChildIndex(quateviaLabelTitre, 0);
			base.Controls.SetChildIndex(quateviaButtonValider, 0);
			base.Controls.SetChildIndex(quateviaButtonAnnuler, 0);
			base.Controls.SetChildIndex(label2, 0);
			base.Controls.SetChildIndex(label3, 0);
			base.Controls.SetChildIndex(label6, 0);
			base.Controls.SetChildIndex(cboAnnee, 0);
			base.Controls.SetChildIndex(grpSelFicListe, 0);
			base.Controls.SetChildIndex(lblNbrPMSI, 0);
			base.Controls.SetChildIndex(btnAnf, 0);
			base.Controls.SetChildIndex(txtFiness, 0);
			grpSelFicListe.ResumeLayout(false);
			grpFmt.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Thin handler; all the work is in btnValider.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnValider_Click(object sender, EventArgs e)
		{
			btnValider();
		}

		/// <summary>
		/// Loads defaults: the Finess value comes from a database parameter, then the period and
		/// year lists, then the file-type list chosen by another parameter. The selected values are
		/// copied into the sTmp fields last.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void GestionChargement()
		{
			try
			{
				oFmtFichSup = new FormatChecker();
				oMet = new CFonctions();
				oTrtBD = _oUtil._oTrtBD;
				// The log path is the work path plus a configured relative path; ReinitRepertoire
				// later clears the directory above it.
				sPathFicSup = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(47700)];
				sPathTestApp = System.Windows.Forms.Application.ProductName + StringResources.StringTable.Get(1582) + _oUtil._Version;
				txtFiness.Text = oTrtBD.RechBDDParamByNom(StringResources.StringTable.Get(16636));
				ChargerPeriode(StringResources.StringTable.Get(47714));
				ChargerAnnee();
				// One parameter value selects the OQN reference list and shows only rbFiness; any
				// other value selects the STC list and shows only rbDATE. Setting rbFiness.Checked
				// raises its handler, which loads the same OQN list a second time.
				if (oTrtBD.RechBDDParamByNom(StringResources.StringTable.Get(12476)) == StringResources.StringTable.Get(12492))
				{
					ChargementLstFicOQN(ref cboSelFicListe);
					rbDATE.Checked = false;
					rbDATE.Visible = false;
					rbDATE.Enabled = false;
					rbFiness.Checked = true;
					rbFiness.Visible = true;
					rbFiness.Enabled = true;
				}
				else
				{
					ChargementLstFic(ref cboSelFicListe, bSTC: true);
					rbDATE.Checked = true;
					rbDATE.Visible = true;
					rbDATE.Enabled = true;
					rbFiness.Checked = false;
					rbFiness.Visible = false;
					rbFiness.Enabled = false;
				}
				// Both combos need a selected value here; ToString on a null SelectedValue throws,
				// and the constructor then fails.
				sTmpFiness = txtFiness.Text;
				sTmpPeriodicite = cboPeriode.SelectedValue.ToString();
				sTmpAnnee = cboAnnee.SelectedValue.ToString();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Runs before any file of a new import is written: it resets the configured work
		/// subdirectory, then the directory holding the log (the log path cut at the last
		/// occurrence of a configured separator).
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReinitRepertoire()
		{
			try
			{
				oMet.ReinitDir(sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(47720)]);
				oMet.ReinitDir(sPathFicSup.Substring(0, sPathFicSup.LastIndexOf(StringResources.StringTable.Get(47730))));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Finds the reference row for the selected file type. btnValider reads its column 3 as the
		/// AppSettings key of the format description, and CTrtBDFichSuppmi uses that same key to
		/// choose how to reshape the file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private DataRow SelectForSTC()
		{
			try
			{
				string sFicRefSTC = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(16568)];
				string formatFile = cboSelFicListe.SelectedValue.ToString();
				return _oUtil._oMet.RechInfosFormat(formatFile, sFicRefSTC, StringResources.StringTable.Get(16596), StringResources.StringTable.Get(16614));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Prepares and checks the chosen file, then stages it. In order it writes the cartouche,
		/// copies or reshapes the file according to the format key, validates lines, compares
		/// periods, bulk-imports into a staging table, and for listed types purges earlier rows. It
		/// returns a string of failure markers; an empty string means neither check found errors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string CTrtBDFichSuppmi(string NomParamRepDBA)
		{
			try
			{
				// One period label gets the test cartouche; every other label gets the normal one.
				// Both use the current sTmp values.
				if (cboPeriode.Text == StringResources.StringTable.Get(47736))
				{
					_oUtil._oMet.CartoucheTest(sPathFicSup, sPathTestApp, sTmpFiness, sTmpPeriodicite, sTmpAnnee);
				}
				else
				{
					_oUtil._oMet.Cartouche(sPathFicSup, sPathTestApp, sTmpFiness, sTmpPeriodicite, sTmpAnnee);
				}
				// Detailed control output goes to a separate file next to the main log; it is
				// merged into the main log only when lines fail.
				string sFicLog = sPathFicSup + StringResources.StringTable.Get(47748);
				string sFicLogControle = sPathFicSup + StringResources.StringTable.Get(47760);
				string sFichierImport = txtImport.Text;
				string sFicSortieControle = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(47772)];
				string sFicAImporter = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(47788)];
				string sFicFormat = sPathWorkApp + ConfigurationManager.AppSettings[NomParamRepDBA];
				string sMessage = "";
				// Writes a banner to the main log naming the selected file type by its displayed
				// label.
				sMessage = sMessage + StringResources.StringTable.Get(47806) + Environment.NewLine;
				sMessage = sMessage + StringResources.StringTable.Get(47942) + cboSelFicListe.Text + StringResources.StringTable.Get(47990) + Environment.NewLine;
				sMessage = sMessage + StringResources.StringTable.Get(47806) + Environment.NewLine;
				_oUtil._oMet.EcritFichierLog(sPathWorkApp, sPathTestApp, sPathFicSup, AffCart: false, AffDate: false, Append: true, sMessage);
				int iNbLu = 0;
				int iNbOK = 0;
				int iNbKO = 0;
				string sResultat = "";
				// First reshaping: each line is padded with the filler character to 42, and one
				// substring is replaced; a 36-character line gets 6 filler characters. Lines
				// already 42 or longer keep their length, since PadRight never truncates.
				if (NomParamRepDBA == StringResources.StringTable.Get(48000))
				{
					StreamReader oLecteur = new StreamReader(sFichierImport, Encoding.Default);
					string sLigne = oLecteur.ReadLine();
					// Only a first line of exactly 36 characters triggers the rewrite; an empty
					// file or any other first-line length leaves the file as chosen, and the
					// stream reader is closed.
					if (sLigne != null && sLigne.Length == 36)
					{
						StreamWriter oEcrivain = new StreamWriter(sFichierImport + StringResources.StringTable.Get(48010), append: false, Encoding.Default);
						try
						{
							oEcrivain.WriteLine(sLigne.PadRight(42, Convert.ToChar(StringResources.StringTable.Get(18038))).Replace(StringResources.StringTable.Get(48020), StringResources.StringTable.Get(48000)));
							while ((sLigne = oLecteur.ReadLine()) != null)
							{
								oEcrivain.WriteLine(sLigne.PadRight(42, Convert.ToChar(StringResources.StringTable.Get(18038))).Replace(StringResources.StringTable.Get(48020), StringResources.StringTable.Get(48000)));
							}
						}
						catch (Exception ex)
						{
							throw new Exception(ex.Message);
						}
						finally
						{
							oEcrivain.Close();
							oLecteur.Close();
							// Runs in finally, so sFichierImport points at the rewritten copy even though
							// it sits beside the user's file rather than in the work directory.
							sFichierImport += StringResources.StringTable.Get(48010);
						}
					}
					else
					{
						oLecteur.Close();
					}
				}
				// For three format keys the file is rebuilt in the work directory line by line. A
				// 32-character line becomes its first 22 characters padded to 62, after the
				// replacement, plus characters 22 to 31 padded to 80, for 142 in all. A
				// 122-character line is padded by 20 to 142, and a 142-character line only gets
				// the replacement. Lines of any other length are dropped.
				if (NomParamRepDBA == StringResources.StringTable.Get(48030) || NomParamRepDBA == StringResources.StringTable.Get(48040) || NomParamRepDBA == StringResources.StringTable.Get(48050))
				{
					StreamReader oLecteur = new StreamReader(sFichierImport, Encoding.Default);
					string sLigne = string.Empty;
					string sRepertoire = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(47720)];
					StreamWriter oEcrivain = new StreamWriter(sRepertoire + StringResources.StringTable.Get(48060), append: false, Encoding.Default);
					try
					{
						while ((sLigne = oLecteur.ReadLine()) != null)
						{
							if (sLigne.Length == 32)
							{
								oEcrivain.WriteLine(sLigne.Substring(0, 22).PadRight(62, Convert.ToChar(StringResources.StringTable.Get(18038))).Replace(StringResources.StringTable.Get(48030), StringResources.StringTable.Get(48040)) + sLigne.Substring(22, 10).PadRight(80, Convert.ToChar(StringResources.StringTable.Get(18038))));
							}
							else if (sLigne.Length == 122)
							{
								oEcrivain.WriteLine(sLigne.PadRight(142, Convert.ToChar(StringResources.StringTable.Get(18038))));
							}
							else if (sLigne.Length == 142)
							{
								oEcrivain.WriteLine(sLigne.Replace(StringResources.StringTable.Get(48050), StringResources.StringTable.Get(48040)));
							}
						}
					}
					catch (Exception ex)
					{
						throw new Exception(ex.Message);
					}
					finally
					{
						oEcrivain.Close();
						oLecteur.Close();
						sFichierImport = sRepertoire + StringResources.StringTable.Get(48060);
					}
				}
				// Two other keys copy the file unchanged into the work directory, so later steps
				// always read from a known place.
				if (NomParamRepDBA == StringResources.StringTable.Get(48094) || NomParamRepDBA == StringResources.StringTable.Get(48104))
				{
					StreamReader oLecteur = new StreamReader(sFichierImport, Encoding.Default);
					string sLigne = string.Empty;
					string sRepertoire = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(47720)];
					StreamWriter oEcrivain = new StreamWriter(sRepertoire + StringResources.StringTable.Get(48114), append: false, Encoding.Default);
					try
					{
						while ((sLigne = oLecteur.ReadLine()) != null)
						{
							oEcrivain.WriteLine(sLigne);
						}
					}
					catch (Exception ex)
					{
						throw new Exception(ex.Message);
					}
					finally
					{
						oEcrivain.Close();
						oLecteur.Close();
						sFichierImport = sRepertoire + StringResources.StringTable.Get(48114);
					}
				}
				// iNbLu, iNbOK and iNbKO are output counts filled here and reused by the period check
				// below; the values from this call are logged before they are overwritten.
				oFmtFichSup.ControlValidFic(sPathWorkApp, sFichierImport, sFicLogControle, sFicSortieControle, sFicFormat, out iNbLu, out iNbOK, out iNbKO);
				// Logs the line counts of the format check before the period check reuses the same
				// variables.
				sMessage = _oUtil._oMet.EcritTitreLog(StringResources.StringTable.Get(48148));
				sMessage += _oUtil._oMet.EcritResultLog(iNbLu, iNbOK, iNbKO);
				_oUtil._oMet.EcritFichierLog(sPathWorkApp, sPathTestApp, sPathFicSup, AffCart: false, AffDate: false, Append: true, sMessage);
				// A positive iNbKO marks the format check as failed: its detail file is merged into
				// the main log and the returned text gets the marker that btnValider looks for.
				if (iNbKO > 0)
				{
					oMet.CopieFicInFic(sFicLogControle, sFicLog, bAppend: true);
					_oUtil._oMet.EcritFichierLog(sPathWorkApp, sPathTestApp, sPathFicSup, AffCart: false, AffDate: false, Append: true, Environment.NewLine);
					oMet.DeleteFile(sFicLogControle);
					sResultat = StringResources.StringTable.Get(48266);
					// A second marker is added when some lines did pass, so the caller can tell
					// partial failure from total failure.
					if (iNbOK > 0)
					{
						sResultat += StringResources.StringTable.Get(48296);
					}
				}
				// One format key uses the dedicated period comparison, and the others use the
				// parameter-versus-file comparison. Both read the control output, write what is to
				// be imported to sFicAImporter and return fresh counts.
				if (NomParamRepDBA == StringResources.StringTable.Get(48104))
				{
					_oUtil._oMet.CompPeriodeLac(sPathWorkApp, sFicSortieControle, sFicAImporter, sPathFicSup, sPathTestApp, bAffCart: false, NomParamRepDBA, bAppendFicOut: true, out iNbLu, out iNbOK, out iNbKO, sTmpFiness, sTmpPeriodicite, sTmpAnnee, sprSelFmt);
				}
				else
				{
					_oUtil._oMet.CompPeriodeParamVsFic(sPathWorkApp, sFicSortieControle, sFicAImporter, sPathFicSup, sPathTestApp, bAffCart: false, NomParamRepDBA, bAppendFicOut: true, out iNbLu, out iNbOK, out iNbKO, sTmpFiness, sTmpPeriodicite, sTmpAnnee, sprSelFmt);
				}
				// iNbKO now holds the result of the period check, not the format check.
				if (iNbKO > 0)
				{
					sResultat += StringResources.StringTable.Get(48310);
				}
				// The staging table name is a fixed prefix plus the selected type code;
				// ValidationBDD builds its source table name the same way.
				string sChamps = cboSelFicListe.SelectedValue.ToString();
				sChamps = StringResources.StringTable.Get(48342) + sChamps;
				string[] andWhere = new string[1]
				{
					sChamps
				};
				string[] repertoire = new string[1]
				{
					sFicAImporter
				};
				string[] nomFichier = new string[1]
				{
					sFicFormat
				};
				string[] typeTraitement = new string[1]
				{
					StringResources.StringTable.Get(48352)
				};
				// The bulk import runs whatever the checks found; btnValider decides afterwards
				// whether the staged rows are kept by merging them.
				oTrtBD.ImportFicBDD(sPathWorkApp, andWhere, repertoire, nomFichier, typeTraitement, null);
				// These twelve type codes are the ones SupprimeMontantForfait and SupprimeRefOd
				// each have a query pair for.
				string[] tListeTypesFic = new string[12]
				{
					StringResources.StringTable.Get(48366),
					StringResources.StringTable.Get(48376),
					StringResources.StringTable.Get(48386),
					StringResources.StringTable.Get(27082),
					StringResources.StringTable.Get(48396),
					StringResources.StringTable.Get(48406),
					StringResources.StringTable.Get(48416),
					StringResources.StringTable.Get(48426),
					StringResources.StringTable.Get(48436),
					StringResources.StringTable.Get(48446),
					StringResources.StringTable.Get(2732),
					StringResources.StringTable.Get(3786)
				};
				// Earlier flat-rate amounts and reference rows are removed only for the listed
				// file types, and only when the period check set iNbOK above zero.
				if (oMet.bCompListe(cboSelFicListe.SelectedValue.ToString(), tListeTypesFic) && iNbOK > 0)
				{
					// Flat-rate amounts are removed before reference rows; each step logs the rows
					// it finds before deleting them.
					SupprimeMontantForfait();
					SupprimeRefOd();
				}
				// Concatenated markers; btnValider only searches this text for substrings.
				return sResultat;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. a'b
		/// becomes a''b. Null comes back as null and is concatenated as empty text. Used on the
		/// Finess, year and period values spliced into queries here.
		/// </summary>
		private static string EchapperSql(string valeur)
		{
			if (valeur == null)
			{
				return valeur;
			}
			return valeur.Replace("'", "''");
		}

		/// <summary>
		/// Chooses a select and a delete query by file type, adds the Finess and year filter, then
		/// handles each period in turn. Rows found for a period are written to the log before that
		/// period's delete runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SupprimeRefOd()
		{
			try
			{
				string sReqSelect = "";
				string sReqSuppr = "";
				string sTypeFic = cboSelFicListe.SelectedValue.ToString();
				if (sTypeFic == StringResources.StringTable.Get(48366))
				{
					sReqSelect = StringResources.StringTable.Get(49300);
					sReqSuppr = StringResources.StringTable.Get(49514);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48376))
				{
					sReqSelect = StringResources.StringTable.Get(49718);
					sReqSuppr = StringResources.StringTable.Get(49934);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48386))
				{
					sReqSelect = StringResources.StringTable.Get(50142);
					sReqSuppr = StringResources.StringTable.Get(50360);
				}
				else if (sTypeFic == StringResources.StringTable.Get(27082))
				{
					sReqSelect = StringResources.StringTable.Get(50570);
					sReqSuppr = StringResources.StringTable.Get(50784);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48396))
				{
					sReqSelect = StringResources.StringTable.Get(50990);
					sReqSuppr = StringResources.StringTable.Get(51204);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48406))
				{
					sReqSelect = StringResources.StringTable.Get(51410);
					sReqSuppr = StringResources.StringTable.Get(51622);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48416))
				{
					sReqSelect = StringResources.StringTable.Get(51826);
					sReqSuppr = StringResources.StringTable.Get(52046);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48426))
				{
					sReqSelect = StringResources.StringTable.Get(52258);
					sReqSuppr = StringResources.StringTable.Get(52478);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48436))
				{
					sReqSelect = StringResources.StringTable.Get(52690);
					sReqSuppr = StringResources.StringTable.Get(52924);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48446))
				{
					sReqSelect = StringResources.StringTable.Get(53150);
					sReqSuppr = StringResources.StringTable.Get(53384);
				}
				else if (sTypeFic == StringResources.StringTable.Get(2732))
				{
					sReqSelect = StringResources.StringTable.Get(48890);
					sReqSuppr = StringResources.StringTable.Get(49100);
				}
				else if (sTypeFic == StringResources.StringTable.Get(3786))
				{
					sReqSelect = StringResources.StringTable.Get(48456);
					sReqSuppr = StringResources.StringTable.Get(48678);
				}
				// The same filter suffix goes on both queries, so the delete removes exactly what
				// the select listed.
				sReqSelect = sReqSelect + StringResources.StringTable.Get(53610) + EchapperSql(sTmpFiness) + StringResources.StringTable.Get(53646) + EchapperSql(sTmpAnnee) + StringResources.StringTable.Get(20568);
				sReqSuppr = sReqSuppr + StringResources.StringTable.Get(53610) + EchapperSql(sTmpFiness) + StringResources.StringTable.Get(53646) + EchapperSql(sTmpAnnee) + StringResources.StringTable.Get(20568);
				string sMessage = Environment.NewLine + StringResources.StringTable.Get(53680) + Environment.NewLine;
				sMessage = sMessage + StringResources.StringTable.Get(53802) + Environment.NewLine;
				_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, sMessage);
				string sPeriode = "";
				sMessage = "";
				string sReqSelectPeriode = "";
				string sReqSupprPeriode = "";
				int iPeriodeDebut = 0;
				// Example: with period "3", the loop covers only period 3 when sprSelFmt matches,
				// otherwise periods 0, 1, 2 and 3. Convert.ToUInt16 throws when the period is not
				// a non-negative number.
				if (sprSelFmt == StringResources.StringTable.Get(16804))
				{
					iPeriodeDebut = Convert.ToUInt16(sTmpPeriodicite);
				}
				string sLignes = "";
				for (int i = iPeriodeDebut; i <= Convert.ToUInt16(sTmpPeriodicite); i++)
				{
					// A two-character period text is built: 12 stays "12", while 3 becomes the
					// filler character followed by "3".
					if (i > 9)
					{
						sPeriode = i.ToString();
					}
					else
					{
						sPeriode = StringResources.StringTable.Get(18038) + i;
					}
					// Each query has two placeholders: one is replaced by the plain number, the
					// other by the two-character form.
					sReqSelectPeriode = sReqSelect.Replace(StringResources.StringTable.Get(12340), i.ToString());
					sReqSelectPeriode = sReqSelectPeriode.Replace(StringResources.StringTable.Get(53938), sPeriode);
					sReqSupprPeriode = sReqSuppr.Replace(StringResources.StringTable.Get(12340), i.ToString());
					sReqSupprPeriode = sReqSupprPeriode.Replace(StringResources.StringTable.Get(53938), sPeriode);
					DataTable dtResultat = _oUtil._oAccesBD.doREQ_SEL_DT(sReqSelectPeriode, StringResources.StringTable.Get(48342));
					if (dtResultat.Rows.Count != 0)
					{
						_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, Environment.NewLine + StringResources.StringTable.Get(53944) + sPeriode + StringResources.StringTable.Get(54064) + Environment.NewLine);
						for (int iLigne = 0; iLigne < dtResultat.Rows.Count; iLigne++)
						{
							sMessage = "";
							for (int j = 0; j < dtResultat.Rows[iLigne].ItemArray.Length; j++)
							{
								sMessage += dtResultat.Rows[iLigne].ItemArray[j].ToString();
							}
							_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, sMessage + Environment.NewLine);
						}
						_oUtil._oAccesBD.doREQ_ACT(sReqSupprPeriode);
						// sLignes only tells whether any period had rows; it keeps the text of the
						// last row of each such period.
						sLignes += sMessage;
					}
					else
					{
						_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, StringResources.StringTable.Get(54122) + sPeriode + StringResources.StringTable.Get(54190) + Environment.NewLine);
					}
				}
				// Writes the "nothing found" line when no period returned rows.
				if (sLignes == "")
				{
					_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, sMessage + StringResources.StringTable.Get(54234) + Environment.NewLine + Environment.NewLine);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Same type dispatch as SupprimeRefOd, but the filter also includes the period and runs
		/// once. The rows found are logged, and then the delete is executed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SupprimeMontantForfait()
		{
			try
			{
				string sReqSelect = "";
				string sReqSuppr = "";
				string sTypeFic = cboSelFicListe.SelectedValue.ToString();
				if (sTypeFic == StringResources.StringTable.Get(48366))
				{
					sReqSelect = StringResources.StringTable.Get(54904);
					sReqSuppr = StringResources.StringTable.Get(55056);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48376))
				{
					sReqSelect = StringResources.StringTable.Get(55200);
					sReqSuppr = StringResources.StringTable.Get(55354);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48386))
				{
					sReqSelect = StringResources.StringTable.Get(55500);
					sReqSuppr = StringResources.StringTable.Get(55656);
				}
				else if (sTypeFic == StringResources.StringTable.Get(27082))
				{
					sReqSelect = StringResources.StringTable.Get(55804);
					sReqSuppr = StringResources.StringTable.Get(55956);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48396))
				{
					sReqSelect = StringResources.StringTable.Get(56100);
					sReqSuppr = StringResources.StringTable.Get(56252);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48406))
				{
					sReqSelect = StringResources.StringTable.Get(56396);
					sReqSuppr = StringResources.StringTable.Get(56546);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48416))
				{
					sReqSelect = StringResources.StringTable.Get(56688);
					sReqSuppr = StringResources.StringTable.Get(56846);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48426))
				{
					sReqSelect = StringResources.StringTable.Get(56996);
					sReqSuppr = StringResources.StringTable.Get(57154);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48436))
				{
					sReqSelect = StringResources.StringTable.Get(57304);
					sReqSuppr = StringResources.StringTable.Get(57476);
				}
				else if (sTypeFic == StringResources.StringTable.Get(48446))
				{
					sReqSelect = StringResources.StringTable.Get(57640);
					sReqSuppr = StringResources.StringTable.Get(57812);
				}
				else if (sTypeFic == StringResources.StringTable.Get(2732))
				{
					sReqSelect = StringResources.StringTable.Get(54616);
					sReqSuppr = StringResources.StringTable.Get(54764);
				}
				else if (sTypeFic == StringResources.StringTable.Get(3786))
				{
					sReqSelect = StringResources.StringTable.Get(54304);
					sReqSuppr = StringResources.StringTable.Get(54464);
				}
				// Each of the Finess, year and period values is escaped before concatenation; the
				// select and delete share the same suffix.
				sReqSelect = sReqSelect + StringResources.StringTable.Get(53610) + EchapperSql(sTmpFiness) + StringResources.StringTable.Get(53646) + EchapperSql(sTmpAnnee) + StringResources.StringTable.Get(57976) + EchapperSql(sTmpPeriodicite) + StringResources.StringTable.Get(20568);
				sReqSuppr = sReqSuppr + StringResources.StringTable.Get(53610) + EchapperSql(sTmpFiness) + StringResources.StringTable.Get(53646) + EchapperSql(sTmpAnnee) + StringResources.StringTable.Get(57976) + EchapperSql(sTmpPeriodicite) + StringResources.StringTable.Get(20568);
				DataTable dtResultat = _oUtil._oAccesBD.doREQ_SEL_DT(sReqSelect, StringResources.StringTable.Get(48342));
				string sMessage = Environment.NewLine + StringResources.StringTable.Get(58018) + Environment.NewLine;
				sMessage = sMessage + StringResources.StringTable.Get(53802) + Environment.NewLine;
				// With no rows, only the header and the "nothing found" line are logged, and no
				// delete runs.
				if (dtResultat.Rows.Count == 0)
				{
					_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, sMessage + StringResources.StringTable.Get(54234) + Environment.NewLine);
				}
				else
				{
					sMessage = sMessage + StringResources.StringTable.Get(58150) + Environment.NewLine;
					for (int i = 0; i < dtResultat.Rows.Count; i++)
					{
						for (int j = 0; j < dtResultat.Rows[i].ItemArray.Length; j++)
						{
							sMessage += dtResultat.Rows[i].ItemArray[j].ToString();
						}
						sMessage += Environment.NewLine;
					}
					_oUtil._oMet.EcritFichierLog(sPathFicSup, AffDate: false, Append: true, sMessage);
					_oUtil._oAccesBD.doREQ_ACT(sReqSuppr);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Full import driven by the Valider button. Any exception other than the handled
		/// FormatException is shown as its base type and message, and the cursor is restored in
		/// finally.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnValider()
		{
			try
			{
				// Stores the chosen file's directory in the ini file that btnPath_Click reads for
				// its starting directory. An empty or invalid path makes GetFullPath throw here,
				// before any work is done.
				IniFile iniFile = new IniFile(StringResources.StringTable.Get(58282));
				iniFile.IniWriteValue(StringResources.StringTable.Get(58312), StringResources.StringTable.Get(58328), Path.GetDirectoryName(Path.GetFullPath(txtImport.Text)));
				Cursor = Cursors.WaitCursor;
				try
				{
					// A Finess or year value rejected with FormatException stops the import with a
					// message, before any directory is reset.
					oFmtFichSup.VerifFmtFiness(_oUtil._PathApplication, sTmpFiness, sTmpAnnee);
				}
				catch (FormatException ex)
				{
					MessageBox.Show(StringResources.StringTable.Get(31388) + Environment.NewLine + ex.Message, StringResources.StringTable.Get(31464), MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
				// Directories are reset first, so the steps that follow start without files from a
				// previous run.
				ReinitRepertoire();
				DataRow drFormat = SelectForSTC();
				string sLibelleFic = cboSelFicListe.Text;
				string sTypeFic = cboSelFicListe.SelectedValue.ToString();
				string sNomParamRepDBA = drFormat.ItemArray[3].ToString();
				string sResultat = CTrtBDFichSuppmi(sNomParamRepDBA);
				// The log is opened with its associated program, and the dialog waits until the
				// user closes it before asking for confirmation; when that program reuses a
				// running instance, no process is returned and nothing is awaited.
				Process.Start(sPathFicSup)?.WaitForExit();
				// Branches on the markers from CTrtBDFichSuppmi. With the format-failure marker,
				// the user may go on only when a second marker is also present; otherwise an error
				// is shown. Without it, a different warning or question appears depending on
				// another marker. Merging happens only through ValidationBDD after a Yes.
				if (sResultat.IndexOf(StringResources.StringTable.Get(48266)) != -1)
				{
					if (sResultat.IndexOf(StringResources.StringTable.Get(58396)) != -1)
					{
						if (MessageBox.Show(StringResources.StringTable.Get(58408) + sLibelleFic + StringResources.StringTable.Get(58504), StringResources.StringTable.Get(58558) + sLibelleFic, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
						{
							ValidationBDD(sTypeFic, sNomParamRepDBA);
						}
						else
						{
							MessageBox.Show(StringResources.StringTable.Get(58608), StringResources.StringTable.Get(58688), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						}
					}
					else
					{
						MessageBox.Show(StringResources.StringTable.Get(58408) + sLibelleFic + StringResources.StringTable.Get(58730), StringResources.StringTable.Get(58558) + sLibelleFic, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						// On refusal the control detail, if still present, is appended to the main
						// log and removed, and the log is shown again.
						if (File.Exists(sPathFicSup + StringResources.StringTable.Get(47748)))
						{
							oMet.CopieFicInFic(sPathFicSup + StringResources.StringTable.Get(47748), sPathFicSup, bAppend: true);
							oMet.DeleteFile(sPathFicSup + StringResources.StringTable.Get(47748));
						}
						Process.Start(sPathFicSup)?.WaitForExit();
					}
				}
				else if (sResultat.IndexOf(StringResources.StringTable.Get(58788)) == -1)
				{
					if (MessageBox.Show(StringResources.StringTable.Get(58818) + sLibelleFic + StringResources.StringTable.Get(58504), StringResources.StringTable.Get(58558) + sLibelleFic, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						ValidationBDD(sTypeFic, sNomParamRepDBA);
					}
					else
					{
						MessageBox.Show(StringResources.StringTable.Get(58608), StringResources.StringTable.Get(58688), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				else if (MessageBox.Show(StringResources.StringTable.Get(58408) + sLibelleFic + StringResources.StringTable.Get(58504), StringResources.StringTable.Get(58558) + sLibelleFic, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
				{
					ValidationBDD(sTypeFic, sNomParamRepDBA);
				}
				else
				{
					MessageBox.Show(StringResources.StringTable.Get(58608), StringResources.StringTable.Get(58688), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception ex)
			{
				// Shows the base exception's type and message.
				MessageBox.Show(ex.GetBaseException().GetType() + StringResources.StringTable.Get(47990) + ex.GetBaseException().Message, StringResources.StringTable.Get(58688));
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// strAlimBD is the file type code and strCalculApres the AppSettings key of its format
		/// file. With the V2 format, matching rows are deleted first. GroupTable then merges the
		/// staging table, the extra log is folded into the main log and the log is opened.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidationBDD(string strAlimBD, string strCalculApres)
		{
			try
			{
				if (rbFmtV2.Checked)
				{
					OptionnalDeleteElems(strAlimBD);
				}
				_oUtil._oMet.EcritFichierLog(sPathWorkApp, sPathTestApp, sPathFicSup, AffCart: false, AffDate: false, Append: true, StringResources.StringTable.Get(58900));
				_oUtil._oMet.EcritFichierLog(sPathWorkApp, sPathTestApp, sPathFicSup, AffCart: false, AffDate: false, Append: true, "");
				// Source is the staging table filled by ImportFicBDD, named as prefix plus type
				// code.
				string sNomTableSrc = StringResources.StringTable.Get(48342) + strAlimBD;
				string sFicLog = sPathFicSup + StringResources.StringTable.Get(47748);
				// Empty when no format button is checked; rbFmtV2 is checked by default.
				string sTypeImport = checkFmtFichier();
				string sNomTableRef = StringResources.StringTable.Get(48352);
				// 6, 0, 0 and 4 are passed as is to GroupTable; iLim is 4 by default, 5 for two
				// file types and 3 for the listed set, and the last match wins.
				int iPosNomRef = 6;
				int iPosTaillRef = 0;
				int iPosDepart = 0;
				int iLim = 4;
				string sFicFormat = sPathWorkApp + ConfigurationManager.AppSettings[strCalculApres];
				if (strAlimBD == StringResources.StringTable.Get(48406) || strAlimBD == StringResources.StringTable.Get(27082))
				{
					iLim = 5;
				}
				string[] tListeTypesFic = new string[7]
				{
					StringResources.StringTable.Get(58356),
					StringResources.StringTable.Get(58366),
					StringResources.StringTable.Get(58376),
					StringResources.StringTable.Get(58386),
					StringResources.StringTable.Get(12522),
					StringResources.StringTable.Get(12532),
					StringResources.StringTable.Get(12554)
				};
				if (oMet.bCompListe(strAlimBD, tListeTypesFic))
				{
					iLim = 3;
				}
				_oUtil._oMet.GroupTable(sPathWorkApp, sNomTableSrc, strAlimBD, sNomTableRef, sFicFormat, sFicLog, iPosNomRef, iPosTaillRef, iPosDepart, iLim, sTmpFiness, sTmpPeriodicite, sTmpAnnee, sTypeImport, sprSelFmt);
				// GroupTable's separate log, when present, is appended to the main log and then
				// deleted.
				if (File.Exists(sFicLog))
				{
					oMet.CopieFicInFic(sFicLog, sPathFicSup, bAppend: true);
					oMet.DeleteFile(sFicLog);
				}
				Process.Start(sPathFicSup)?.WaitForExit();
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Deletes rows of the table derived from the type code for the current Finess, year and
		/// period. One type uses a different period clause; the value parts are escaped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OptionnalDeleteElems(string strAlimBD)
		{
			try
			{
				string strWhere;
				if (strAlimBD == StringResources.StringTable.Get(12522))
				{
					strWhere = StringResources.StringTable.Get(20422) + strAlimBD + StringResources.StringTable.Get(58972) + EchapperSql(sTmpFiness) + StringResources.StringTable.Get(20524) + strAlimBD + StringResources.StringTable.Get(58998) + EchapperSql(sTmpAnnee) + StringResources.StringTable.Get(59020) + strAlimBD + StringResources.StringTable.Get(59046) + EchapperSql(sTmpPeriodicite) + StringResources.StringTable.Get(59088);
				}
				else
				{
					strWhere = StringResources.StringTable.Get(20422) + strAlimBD + StringResources.StringTable.Get(58972) + EchapperSql(sTmpFiness) + StringResources.StringTable.Get(20524) + strAlimBD + StringResources.StringTable.Get(58998) + EchapperSql(sTmpAnnee) + StringResources.StringTable.Get(59020) + strAlimBD + StringResources.StringTable.Get(59098) + EchapperSql(sTmpPeriodicite) + StringResources.StringTable.Get(59088);
				}
				string sql = StringResources.StringTable.Get(59134) + strAlimBD + StringResources.StringTable.Get(59152) + strAlimBD + strWhere;
				oTrtBD.DoReq(sPathWorkApp, sql);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Maps the checked format button to a code for GroupTable; the first checked button in the
		/// order V2, V1b, V3 wins.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string checkFmtFichier()
		{
			string result = "";
			if (rbFmtV2.Checked)
			{
				result = StringResources.StringTable.Get(59172);
			}
			else if (rbFmtV1b.Checked)
			{
				result = StringResources.StringTable.Get(59204);
			}
			else if (rbFmtV3.Checked)
			{
				result = StringResources.StringTable.Get(59238);
			}
			return result;
		}

		/// <summary>
		/// Tooltips show the values loaded by GestionChargement; a failure here is shown in a
		/// message instead of stopping the form.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AjoutToolTip()
		{
			try
			{
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(cboPeriode, cboPeriode.Text);
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(cboAnnee, cboAnnee.Text);
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(cboSelFicListe, cboSelFicListe.Text);
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(txtImport, txtImport.Text);
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(rbFmtV2, StringResources.StringTable.Get(59270) + Environment.NewLine + StringResources.StringTable.Get(59446));
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(rbFmtV1b, StringResources.StringTable.Get(59582) + Environment.NewLine + StringResources.StringTable.Get(59732));
				QUATEVIADesign.FrmFS.toolTip1.SetToolTip(rbFmtV3, StringResources.StringTable.Get(59902));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Choosing a file type switches purges to the selected period only, and reloads the period
		/// list of another type with its selection reset to the database parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cboSelFicListe_SelectedIndexChanged(object sender, EventArgs e)
		{
			QUATEVIADesign.FrmFS.toolTip1.SetToolTip(cboSelFicListe, cboSelFicListe.Text);
			sprSelFmt = StringResources.StringTable.Get(16804);
			ChargerPeriode(StringResources.StringTable.Get(60152));
		}

		/// <summary>
		/// Keeps sTmpPeriodicite in step; one period label also switches purges to that single
		/// period.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cboTypePeriode_SelectedIndexChanged(object sender, EventArgs e)
		{
			QUATEVIADesign.FrmFS.toolTip1.SetToolTip(cboPeriode, cboPeriode.Text);
			sTmpPeriodicite = cboPeriode.SelectedValue.ToString();
			if (cboPeriode.Text == StringResources.StringTable.Get(60140))
			{
				sprSelFmt = StringResources.StringTable.Get(16804);
			}
		}

		/// <summary>
		/// Keeps sTmpAnnee in step with the year combo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cboAnnee_SelectedIndexChanged(object sender, EventArgs e)
		{
			QUATEVIADesign.FrmFS.toolTip1.SetToolTip(cboAnnee, cboAnnee.Text);
			sTmpAnnee = cboAnnee.SelectedValue.ToString();
		}

		/// <summary>
		/// Loads the file-type list from the STC or non-STC reference file. The helper returns the
		/// combo, which is assigned back through ref; a null result raises NullReferenceException
		/// with a message.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ChargementLstFic(ref QUATEVIAComboBox NomQUATEVIAComboBox, bool bSTC)
		{
			string sFicRefSTC = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(16568)];
			string sFicRefNonSTC = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(27092)];
			string sNomTable = StringResources.StringTable.Get(16596);
			string valueMember = StringResources.StringTable.Get(16614);
			string displayMember = StringResources.StringTable.Get(60158);
			try
			{
				NomQUATEVIAComboBox = (QUATEVIAComboBox)_oUtil.LoadRefNewVersionFichSup(NomQUATEVIAComboBox, bSTC ? sFicRefSTC : sFicRefNonSTC, sNomTable, valueMember, displayMember, null, bConcat: true);
				if (NomQUATEVIAComboBox == null)
				{
					throw new NullReferenceException(StringResources.StringTable.Get(60176));
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Fills the periods for the given type through a query built from TypePeriode, then
		/// selects the value stored in the database period parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ChargerPeriode(string TypePeriode)
		{
			try
			{
				cboPeriode = (QUATEVIAComboBox)_oUtil.LoadRefBDFichSup(cboPeriode, StringResources.StringTable.Get(60268) + TypePeriode + StringResources.StringTable.Get(20568), StringResources.StringTable.Get(16774), StringResources.StringTable.Get(16786));
				cboPeriode.SelectedValue = oTrtBD.RechBDDParamByNom(StringResources.StringTable.Get(16804));
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Fills the year list and selects the year stored in a database parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ChargerAnnee()
		{
			try
			{
				cboAnnee = (QUATEVIAComboBox)_oUtil.LoadRefBDFichSup(cboAnnee, StringResources.StringTable.Get(60354), StringResources.StringTable.Get(16774), StringResources.StringTable.Get(16786));
				cboAnnee.SelectedValue = oTrtBD.RechBDDParamByNom(StringResources.StringTable.Get(60444));
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Reloads the STC list only when the button becomes checked; unchecking does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbDATE_CheckedChanged(object sender, EventArgs e)
		{
			if (rbDATE.Checked)
			{
				ChargementLstFic(ref cboSelFicListe, bSTC: true);
			}
		}

		/// <summary>
		/// Opens the file picker at the directory stored in the ini file, or at a fixed default
		/// when that file is missing, and puts the chosen path into txtImport.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnPath_Click(object sender, EventArgs e)
		{
			try
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				FileInfo fileInfo = new FileInfo(StringResources.StringTable.Get(58282));
				if (fileInfo.Exists)
				{
					IniFile iniFile = new IniFile(StringResources.StringTable.Get(58282));
					openFileDialog.InitialDirectory = iniFile.IniReadValue(StringResources.StringTable.Get(58312), StringResources.StringTable.Get(58328));
				}
				else
				{
					openFileDialog.InitialDirectory = StringResources.StringTable.Get(60458);
				}
				openFileDialog.Filter = StringResources.StringTable.Get(60464);
				openFileDialog.RestoreDirectory = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					txtImport.Text = openFileDialog.FileName;
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Refreshes the tooltip so a long path can be read in full.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtImport_MouseHover(object sender, EventArgs e)
		{
			QUATEVIADesign.FrmFS.toolTip1.SetToolTip(txtImport, txtImport.Text);
		}

		/// <summary>
		/// Cancelling disposes the form without running any import step.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnAnnuler_Click(object sender, EventArgs e)
		{
			Dispose();
		}

		/// <summary>
		/// Runs on every keystroke, so sTmpFiness holds the raw text even while validation rejects
		/// it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtFiness_TextChanged(object sender, EventArgs e)
		{
			sTmpFiness = txtFiness.Text;
		}

		/// <summary>
		/// Checks the text against a pattern when the box is left; a mismatch shows a message and
		/// cancels, which keeps focus in the box.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void txtFiness_Validating(object sender, CancelEventArgs e)
		{
			Regex regex = new Regex(StringResources.StringTable.Get(28612));
			if (!regex.IsMatch(txtFiness.Text))
			{
				MessageBox.Show(txtFiness, StringResources.StringTable.Get(28660), StringResources.StringTable.Get(28736), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Reloads the OQN list only when the button becomes checked.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void rbFiness_CheckedChanged(object sender, EventArgs e)
		{
			if (rbFiness.Checked)
			{
				ChargementLstFicOQN(ref cboSelFicListe);
			}
		}

		/// <summary>
		/// Same as ChargementLstFic, but always reads the OQN reference file.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ChargementLstFicOQN(ref QUATEVIAComboBox NomQUATEVIAComboBox)
		{
			string sFicRefOQN = sPathWorkApp + ConfigurationManager.AppSettings[StringResources.StringTable.Get(60580)];
			string sNomTable = StringResources.StringTable.Get(16596);
			string valueMember = StringResources.StringTable.Get(16614);
			string displayMember = StringResources.StringTable.Get(60158);
			try
			{
				NomQUATEVIAComboBox = (QUATEVIAComboBox)_oUtil.LoadRefNewVersionFichSup(NomQUATEVIAComboBox, sFicRefOQN, sNomTable, valueMember, displayMember, null, bConcat: true);
				if (NomQUATEVIAComboBox == null)
				{
					throw new NullReferenceException(StringResources.StringTable.Get(60176));
				}
			}
			catch
			{
				throw;
			}
		}
	}
}
