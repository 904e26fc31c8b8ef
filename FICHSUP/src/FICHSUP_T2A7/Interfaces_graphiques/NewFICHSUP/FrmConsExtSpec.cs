/*
 * Lists the rows of the EXTSPE3 table in a grid and lets the user view, add, modify or delete one
 * row at a time. The constructor reads settings through Util and the database parameters, fills
 * the combos, then runs the first query, binds the grid and loads the entry controls. A click on a
 * grid cell copies the row's identifying cells into the form's fields, and the delete, modify and
 * formatted-line code read those fields later. The enabled state of panel2 acts as the edit mode:
 * NavigationNouveauEnabled opens it and NavigationInitEnabled closes it. actionDetail picks the
 * add or modify branch on save, and the inherited _sql holds the last query so that RefreshDG, F5
 * and the post-save refresh all rerun it.
 */
namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    using QUATEVIA.API.PP.UTILS.BD;
    using QUATEVIA.API.PP.UTILS.DESIGN;
    using FICHSUP.BDD;
    using FICHSUP_T2A7.Classe;
    using FICHSUP_T2A7.Interfaces_graphiques;
    using System;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Grid, filter and period combos, panel2, the validate and cancel buttons, _sql, dsQUATEVIA
    /// and _PERIODEVISU are not declared here and come from FrmGeneric.
    /// </summary>
    public class FrmConsExtSpec : FrmGeneric
    {
        private IContainer components = null;
        /// <summary>
        /// Supplies the application path, the database processor and the helpers for combo loading,
        /// format checking, uniqueness testing and error display.
        /// </summary>
        private Util _Util;
        private string _utilPathDeAppli;
        private string[] tPeriodeValues;
        private string[] tFiltreValues;
        private DatabaseProcessor _oTrtBD;
        /// <summary>
        /// Holds either the add marker set by the Nouveau toolbar button or the marker set by
        /// clicking a first-column cell, and Valider_Click and NavigationNouveauEnabled branch on
        /// it.
        /// </summary>
        private string actionDetail;
        /// <summary>
        /// Taken from the format row at start, then overwritten by cell 4 of a clicked row;
        /// Valider_Click also uses it as the AppSettings key for the file path.
        /// </summary>
        private string _FiNomAffichage;
        /// <summary>
        /// These three start from the "LibelleFI", "NumFI" and "Periode" database parameters, are
        /// replaced by cells 3, 5 and 6 of a clicked row, and feed the insert, the uniqueness key,
        /// the message label and the formatted line.
        /// </summary>
        private string _libelleFI;
        private string _numFi;
        /// <summary>
        /// Also changed by the period combo handler, so a save writes whichever period was picked
        /// last.
        /// </summary>
        private string _periodeVisu;
        private GroupBox grpBoxEntete;
        private QUATEVIALabel quateviaLabelNbLitSI;
        private QUATEVIALabel quateviaLabelCODEsch;
        private QUATEVIALabel quateviaLabelCODEbrsp;
        private GroupBox grpBoxRepartion;
        private QUATEVIALabel quateviaLabelanesNouvNétanesAd;
        private QUATEVIALabel quateviaLabelanesRes;
        private QUATEVIALabel quateviaLabelNbLitMt;
        private QUATEVIALabel quateviaLabelNbLitSSR;
        private QUATEVIALabel quateviaLabelNbLitLong;
        private GroupBox grpBoxNicupsJournéeHospi;
        private QUATEVIALabel quateviaLabelNbJoNicharImRéa;
        private QUATEVIALabel quateviaLabelNbJoAcPrinEnsanté;
        private QUATEVIALabel quateviaLabelNbJoMedHorHospi;
        private QUATEVIALabel quateviaLabelNbJoAxcPrinTous;
        private QUATEVIALabel quateviaLabelNbJoMedTousMode;
        private QUATEVIALabel quateviaLabelNbJoMedEnfant;
        private QUATEVIATextboxNombre quateviaTextboxNbJoNicharImRéa;
        private QUATEVIATextboxNombre quateviaTextboxNbJoAxcPrinEnsanté;
        private QUATEVIATextboxNombre quateviaTextboxNbJoMedHorHospi;
        private QUATEVIATextboxNombre quateviaTextboxNbJoAxcPrinTous;
        private QUATEVIATextboxNombre quateviaTextboxNbJoMedTousMode;
        private QUATEVIATextboxNombre quateviaTextboxNbJoMedEnfant;
        private QUATEVIATextboxNombre quateviaTextboxCODEbrsp;
        private QUATEVIATextboxNombre quateviaTextboxCODEsch;
        private QUATEVIAComboBox quateviaComboBoxNbLitMt;
        private QUATEVIAComboBox quateviaComboBoxNbLitSSR;
        private QUATEVIAComboBox quateviaComboBoxanesNouvNétanesAd;
        private QUATEVIAComboBox quateviaComboBoxNbLitLong;
        private QUATEVIAComboBox quateviaComboBoxNbLitSI;
        private QUATEVIAComboBox quateviaComboBoxanesRes;
        private QUATEVIALabel quateviaLabelAnneeVisu;
        private QUATEVIATextboxNombre quateviaTextboxAnneeVisu;
        private QUATEVIALabel quateviaLabelMessage;
        /// <summary>
        /// Holds cell 2 of the last clicked row and keys the delete and the modify; it stays null
        /// until a row has been clicked.
        /// </summary>
        private string _idLigne;

        /// <summary>
        /// Formulaire de consultation de l'extension spécifique
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FrmConsExtSpec()
        {
            this.components = null;
            // tFiltreValues is the filter combo's list; the search filters on its selected column.
            this.tPeriodeValues = new string[] { "0", "01", "02" };
            this.tFiltreValues = new string[] { "FI", "period", "EXTSP.B09C" };
            try
            {
                // Must run first: it creates the controls and wires the event handlers, and every
                // later step dereferences those controls.
                this.InitializeComponent();
                //initialisation des variables
                this._Util = new Util();//Appel de la classe
                this._utilPathDeAppli = this._Util._PathApplication;
                this._oTrtBD = this._Util._oTrtBD;
                // Reads one descriptive row; only its fourth item (index 3) is kept, as the
                // display name.
                DataRow drOFI = this._Util.RechInfosFormat(StringResources.StringTable.OdhNTd3bZC(12578), this._utilPathDeAppli + ConfigurationManager.AppSettings[StringResources.StringTable.OdhNTd3bZC(16568)], StringResources.StringTable.OdhNTd3bZC(16596), StringResources.StringTable.OdhNTd3bZC(16614));

                this._FiNomAffichage = drOFI.ItemArray[3].ToString();
                this._libelleFI = this._oTrtBD.RechBDDParamByNom("LibelleFI");
                this._numFi = this._oTrtBD.RechBDDParamByNom("NumFI");
                this._periodeVisu = this._oTrtBD.RechBDDParamByNom("Periode");
                // Copies the period into the inherited field that the default search query embeds.
                this._PERIODEVISU = _periodeVisu;
                // These five combos get the same static list. NbLitSI is filled from the database
                // instead, on the next statement.
                this.GetValueComboComplet(ref this.quateviaComboBoxNbLitMt);
                this.GetValueComboComplet(ref this.quateviaComboBoxNbLitLong);
                this.GetValueComboComplet(ref this.quateviaComboBoxNbLitSSR);
                this.GetValueComboComplet(ref this.quateviaComboBoxanesRes);
                // Filled after the four combos that DetailAction resets, so they already have
                // entries if this binding raises SelectedIndexChanged.
                this.GetValueComboComplet(ref this.quateviaComboBoxanesNouvNétanesAd);

                // Fills NbLitSI together with the inherited combo, passing CODE and LIBELLE as the
                // column names.
                this._Util.Load2ComboBox(ref this.quateviaComboBoxNbLitSI, ref base.QUATEVIAComboBox, StringResources.StringTable.OdhNTd3bZC(40640), "CODE", "LIBELLE");
                // The helper returns the combo, and the field is reassigned with that return
                // value.
                cmbPeriode = (QUATEVIAComboBox)this._Util.LoadRefBDFichSup(cmbPeriode, "period", "CODE", "LIBELLE");
                string periodeFichier = this._oTrtBD.RechBDDParamByNom("Periode");
                // The value is selected before the handler is attached, so this first selection
                // does not run cmbPeriode_SelectedIndexChanged. _periodeVisu already holds the
                // same parameter.
                this.cmbPeriode.SelectedValue = periodeFichier;
                this.cmbPeriode.SelectedIndexChanged += new EventHandler(this.cmbPeriode_SelectedIndexChanged);
                // The form opens read-only, with the entry panel disabled and the validate and
                // cancel buttons hidden.
                this.NavigationInitEnabled();
                // Runs last because it needs the filled combos when it loads the entry controls
                // from the current row.
                this.InitialisationDG();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Charge la combo box avec les valeurs statiques
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetValueComboComplet(ref QUATEVIAComboBox atihcb)
        {
            try
            {
                // Set before DataSource so that the binding shows Value and SelectedValue returns
                // Key.
                atihcb.DisplayMember = "Value";
                atihcb.ValueMember = "Key";
                // Five entries. The first entry's key is "1", and DetailAction treats that key on
                // anesNouvNétanesAd as the value that locks the other four combos back to this
                // first entry.
                var comboSource = new ListEntry<string, string>[]
                    {
                        new ListEntry<string, string>(StringResources.StringTable.OdhNTd3bZC(40748), "1"),
                        new ListEntry<string, string>(StringResources.StringTable.OdhNTd3bZC(40778), StringResources.StringTable.OdhNTd3bZC(40820)),
                        new ListEntry<string, string>(StringResources.StringTable.OdhNTd3bZC(40826), StringResources.StringTable.OdhNTd3bZC(40868)),
                        new ListEntry<string, string>(StringResources.StringTable.OdhNTd3bZC(40874), StringResources.StringTable.OdhNTd3bZC(40928)),
                        new ListEntry<string, string>(StringResources.StringTable.OdhNTd3bZC(40934), StringResources.StringTable.OdhNTd3bZC(40972))
                    };
                atihcb.DataSource = comboSource;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Permets d'initialiser les données de l'écran.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialisationDG()
        {
            try
            {
                // The finally block restores the cursor even when the query or binding throws.
                this.Cursor = Cursors.WaitCursor;
                // Cell positions are fixed by this query together with the column lists passed to
                // RemplirDataGridView. DataGridExtClick reads cells 2 to 6 and
                // InitialisationChampsSaisie reads cells 7 to 21, so reordering either list shifts
                // every index.
                _sql = "SELECT FINO, PERIODE, Libellepersnonenreg, FORMATAGE, EXTSPE3.B09B, EXTSPE3.B09C, EXTSPE3.B09D, ";
                _sql += "EXTSPE3.B09E, EXTSPE3.B09F, EXTSPE3.B09G, EXTSPE3.B09H, EXTSPE3.B09I, EXTSPE3.B09J, EXTSPE3.B09K, EXTSPE3.B09L ";
                // The query stays in _sql, so RefreshDG reruns this full listing until a search
                // replaces it.
                _sql += "FROM EXTSPE3 ORDER BY FORMATAGE";
                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, StringResources.StringTable.OdhNTd3bZC(41974));
                // The filter combo is bound to the same array that the search indexes with
                // SelectedIndex, so the positions must stay aligned.
                this.quateviaComboBoxFiltre.DataSource = this.tFiltreValues;
                // Two parallel 22-entry name arrays. Their first two entries are the strings
                // DataGridExtClick compares a clicked cell with, to choose modify or delete.
                this.RemplirDataGridView(this.dataGridEx, this.dsQUATEVIA,
                     new string[] { StringResources.StringTable.OdhNTd3bZC(17460), StringResources.StringTable.OdhNTd3bZC(17480), StringResources.StringTable.OdhNTd3bZC(17502), "LibelleFI", StringResources.StringTable.OdhNTd3bZC(17514), "NumFI", "Periode", "CODE", StringResources.StringTable.OdhNTd3bZC(41998), StringResources.StringTable.OdhNTd3bZC(42026), StringResources.StringTable.OdhNTd3bZC(42058), StringResources.StringTable.OdhNTd3bZC(42082), StringResources.StringTable.OdhNTd3bZC(42102), StringResources.StringTable.OdhNTd3bZC(42122), StringResources.StringTable.OdhNTd3bZC(42152), StringResources.StringTable.OdhNTd3bZC(42176), StringResources.StringTable.OdhNTd3bZC(42202), StringResources.StringTable.OdhNTd3bZC(42234), StringResources.StringTable.OdhNTd3bZC(42274), StringResources.StringTable.OdhNTd3bZC(42300), StringResources.StringTable.OdhNTd3bZC(42336), StringResources.StringTable.OdhNTd3bZC(42360) },
                     new string[] { StringResources.StringTable.OdhNTd3bZC(17460), StringResources.StringTable.OdhNTd3bZC(17480), StringResources.StringTable.OdhNTd3bZC(17646), "FI", StringResources.StringTable.OdhNTd3bZC(17682), "period", "EXTSP.B09C", StringResources.StringTable.OdhNTd3bZC(31234), StringResources.StringTable.OdhNTd3bZC(33654), StringResources.StringTable.OdhNTd3bZC(33604), StringResources.StringTable.OdhNTd3bZC(42398), StringResources.StringTable.OdhNTd3bZC(42442), StringResources.StringTable.OdhNTd3bZC(42482), StringResources.StringTable.OdhNTd3bZC(42524), StringResources.StringTable.OdhNTd3bZC(33814), StringResources.StringTable.OdhNTd3bZC(33866), StringResources.StringTable.OdhNTd3bZC(42574), StringResources.StringTable.OdhNTd3bZC(42616), StringResources.StringTable.OdhNTd3bZC(42660), StringResources.StringTable.OdhNTd3bZC(42704), StringResources.StringTable.OdhNTd3bZC(42744), StringResources.StringTable.OdhNTd3bZC(42778) });
                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count + " résultats";
                // Loads the entry controls from whichever row is current after binding, or zeroes
                // them when the result is empty.
                InitialisationChampsSaisie();
            }
            catch (Exception exception)
            {
                // Errors are shown through Util and not rethrown, so the form still opens with an
                // empty or stale grid.
                _Util.Exception(exception);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies the grid's current row into the entry controls, or resets them when there is no
        /// current row. Cells 8 to 16 go through SafeConvert with default 0: "abc", an empty string
        /// or a DBNull cell (whose ToString is empty) show "0", and "007" shows "7". The message
        /// label is then rebuilt from the current _libelleFI, _numFi and _periodeVisu.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialisationChampsSaisie()
        {
            // CurrentRow is null when the grid has no rows, for example when a search returns
            // nothing.
            if (this.dataGridEx.CurrentRow == null)
            {
                this.quateviaTextboxCODEsch.Text = "0";
                this.quateviaTextboxCODEbrsp.Text = "0";
                this.quateviaTextboxNbJoAxcPrinEnsanté.Text = "0";
                this.quateviaTextboxNbJoMedEnfant.Text = "0";
                this.quateviaTextboxNbJoNicharImRéa.Text = "0";
                this.quateviaTextboxNbJoAxcPrinTous.Text = "0";
                this.quateviaTextboxNbJoMedHorHospi.Text = "0";
                this.quateviaTextboxNbJoMedTousMode.Text = "0";
                this.quateviaTextboxAnneeVisu.Text = "0";
                // Changing this index can raise SelectedIndexChanged, which runs DetailAction on
                // the four dependent combos.
                this.quateviaComboBoxanesNouvNétanesAd.SelectedIndex = 0;
                this.quateviaComboBoxNbLitMt.Enabled = false;
                this.quateviaComboBoxNbLitLong.SelectedIndex = 0;
                this.quateviaComboBoxNbLitLong.Enabled = false;
                this.quateviaComboBoxNbLitSSR.SelectedIndex = 0;
                this.quateviaComboBoxNbLitSSR.Enabled = false;
                this.quateviaComboBoxanesRes.SelectedIndex = 0;
                this.quateviaComboBoxanesRes.Enabled = false;
            }
            else
            {
                // Cell 7 is matched against NbLitSI's database values as text.
                this.quateviaComboBoxNbLitSI.SelectedValue = dataGridEx.CurrentRow.Cells[7].Value.ToString();
                this.quateviaTextboxCODEsch.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[8].Value.ToString(), 0).ToString();
                this.quateviaTextboxCODEbrsp.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[9].Value.ToString(), 0).ToString();
                this.quateviaTextboxNbJoAxcPrinEnsanté.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[10].Value.ToString(), 0).ToString();
                this.quateviaTextboxNbJoMedEnfant.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[11].Value.ToString(), 0).ToString();
                this.quateviaTextboxNbJoNicharImRéa.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[12].Value.ToString(), 0).ToString();
                this.quateviaTextboxNbJoAxcPrinTous.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[13].Value.ToString(), 0).ToString();
                this.quateviaTextboxNbJoMedHorHospi.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[14].Value.ToString(), 0).ToString();
                this.quateviaTextboxNbJoMedTousMode.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[15].Value.ToString(), 0).ToString();
                this.quateviaTextboxAnneeVisu.Text = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[16].Value.ToString(), 0).ToString();
                // The combo cells default to 1, and the int round-trip normalises text, so "01"
                // becomes "1" and matches the first entry's key. Setting this combo first can
                // trigger DetailAction before the four assignments below write their own stored
                // values.
                this.quateviaComboBoxanesNouvNétanesAd.SelectedValue = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[17].Value.ToString(), 1).ToString();
                this.quateviaComboBoxNbLitMt.SelectedValue = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[18].Value.ToString(), 1).ToString();
                this.quateviaComboBoxNbLitLong.SelectedValue = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[19].Value.ToString(), 1).ToString();
                this.quateviaComboBoxNbLitSSR.SelectedValue = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[20].Value.ToString(), 1).ToString();
                this.quateviaComboBoxanesRes.SelectedValue = this.SafeConvert<int>(dataGridEx.CurrentRow.Cells[21].Value.ToString(), 1).ToString();
            }
            // Shows the current identifiers and period above the entry panel.
            this.quateviaLabelMessage.Text = "Finess : " + _libelleFI + " - " + _numFi + " - " + _periodeVisu + StringResources.StringTable.OdhNTd3bZC(18132);
            // Repaints the label at once instead of waiting for the next paint cycle.
            this.quateviaLabelMessage.Refresh();
        }

        /// <summary>
        /// Rafraîchit le dataGrid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshDG()
        {
            // Reruns whatever query _sql holds at the moment (full listing, filter search or
            // period search). It rebinds the grid but does not reload the entry controls.
            try
            {
                this.Cursor = Cursors.WaitCursor;
                dsQUATEVIA = AccesBD.do_REQ_SEL_DS(_sql, StringResources.StringTable.OdhNTd3bZC(41974));
                // Binds to the new table's DefaultView, so the grid shows rows in the order the
                // query returns them.
                dataGridEx.DataSource = dsQUATEVIA.Tables[0].DefaultView;
                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count + " résultats";
            }
            catch (Exception exception)
            {
                _Util.Exception(exception);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Lance la recherche selon le filtre sélectionné, ou sur la période par défaut
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void quateviaButtonRechercher_Click(object sender, EventArgs e)
        {
            try
            {
                // A search needs both a non-empty text and a filter selection; otherwise the query
                // falls back to the current period.
                if (textBoxRecherche.Text != string.Empty && this.quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
                {
                    _sql = StringResources.StringTable.OdhNTd3bZC(42828);
                    // The column name comes from tFiltreValues at the filter's index, so index 1
                    // gives "period".
                    _sql += this.tFiltreValues[this.quateviaComboBoxFiltre.SelectedIndex];
                    // Single quotes are doubled so that text such as O'Neil stays inside the SQL
                    // literal as O''Neil.
                    _sql = _sql + StringResources.StringTable.OdhNTd3bZC(18580) + textBoxRecherche.Text.Replace("'", "''") + StringResources.StringTable.OdhNTd3bZC(18602);
                }
                else
                {
                    // Uses _PERIODEVISU, which this class assigns only in the constructor. A
                    // change in cmbPeriode alters _periodeVisu, not this query.
                    _sql = StringResources.StringTable.OdhNTd3bZC(43640) + _PERIODEVISU + StringResources.StringTable.OdhNTd3bZC(19194);
                }
                // RefreshDG runs the _sql just built.
                this.RefreshDG();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Lance la recherche sur la touche Entrée
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBoxRecherche_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box behaves like the search button.
            if (e.KeyCode == Keys.Return)
            {
                this.quateviaButtonRechercher_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Met à jour la période affichée suite au changement de période
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmbPeriode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The chosen period becomes the one used by the next save and the formatted line.
                _periodeVisu = this.cmbPeriode.SelectedValue.ToString();
                // Any exception here, such as from a null SelectedValue during binding, is
                // ignored, and the label keeps its previous text.
                this.quateviaLabelMessage.Text = "Finess : " + _libelleFI + " - " + _numFi + " - " + _periodeVisu + StringResources.StringTable.OdhNTd3bZC(18132);
            }
            catch
            {
                /* RAS */
            }
        }

        /// <summary>
        /// sélectionne et récupère les informations de la ligne courante
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGridExtClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Stays empty for header clicks, which then fall through to the branch that closes
                // the panel.
                String columnName = String.Empty;
                // A click on a header (row or column index -1) reads nothing and closes the entry panel.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    // Gives the grid focus before its cells are read.
                    dataGridEx.Select();
                    // When the cell's value type is DBNull, the column's tooltip text stands in
                    // for the value that is compared below.
                    if (dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == "DBNull")
                        columnName = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
                    else
                        columnName = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    // Cells 2 to 6 hold the row key, the two identifiers, the number and the
                    // period. They stay in the fields after the panel closes and are reused by
                    // delete and save.
                    this._idLigne = dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
                    this._libelleFI = dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
                    this._FiNomAffichage = dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
                    this._numFi = dataGridEx.Rows[e.RowIndex].Cells[5].Value.ToString();
                    this._periodeVisu = dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();
                    // Loads the entry controls from the grid's current row.
                    this.InitialisationChampsSaisie();
                    // Selecting the period raises cmbPeriode_SelectedIndexChanged, which rebuilds
                    // the label with the same _periodeVisu.
                    this.cmbPeriode.SelectedValue = this._periodeVisu;
                }
                // A cell matching the first column name switches to modify mode. Because
                // actionDetail is not the add marker, NavigationNouveauEnabled keeps the loaded
                // values.
                if (columnName == StringResources.StringTable.OdhNTd3bZC(17460))
                {
                    this.actionDetail = StringResources.StringTable.OdhNTd3bZC(19300);
                    this.NavigationNouveauEnabled();
                }
                else if (columnName == StringResources.StringTable.OdhNTd3bZC(17480))
                {
                    if (MessageBox.Show("Voulez-vous vraiment supprimer cet établissement de la période ?", "Modification EXTSP", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        // Deletes from the same table that Valider_Click writes, where the key
                        // column equals _idLigne.
                        AccesBD.do_REQ_SUPPRESSION(StringResources.StringTable.OdhNTd3bZC(12578),
                            new string[]
                            {
                                StringResources.StringTable.OdhNTd3bZC(17502)
                            }
                            , new string[]
                            {
                                this._idLigne
                            });
                        // The panel is closed and the grid reloaded with the current _sql, so the
                        // deleted row disappears.
                        this.NavigationInitEnabled();
                        this.RefreshDG();
                    }
                }
                else
                {
                    /* CLOTURE LA FICHE DE SAISIE/MISE A JOUR*/
                    this.NavigationInitEnabled();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passe en mode ajout depuis le bouton Nouveau de la barre d'outils
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void quateviaToolStripNouveau_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Only the toolbar button whose Tag equals the Nouveau marker starts add mode; the
            // other buttons are ignored here.
            if (e.Button.Tag.ToString() == StringResources.StringTable.OdhNTd3bZC(19474))
            {
                // Add mode makes Valider_Click insert a new row rather than update _idLigne.
                this.actionDetail = StringResources.StringTable.OdhNTd3bZC(19480);
                this.NavigationNouveauEnabled();
            }
        }

        /// <summary>
        /// Permets de nettoyer les zones de saisies dans le cas d'ajout et d'activer les boutons de validations et d'annulation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NavigationNouveauEnabled()
        {
            // In add mode the caption changes and the nine numeric boxes reset to "0". The six
            // combos keep their current selections.
            if (actionDetail == StringResources.StringTable.OdhNTd3bZC(19480))
            {
                this.quateviaButtonValider.Text = StringResources.StringTable.OdhNTd3bZC(19494);
                this.quateviaTextboxCODEsch.Text = "0";
                this.quateviaTextboxCODEbrsp.Text = "0";
                this.quateviaTextboxNbJoAxcPrinEnsanté.Text = "0";
                this.quateviaTextboxNbJoMedEnfant.Text = "0";
                this.quateviaTextboxNbJoNicharImRéa.Text = "0";
                this.quateviaTextboxNbJoAxcPrinTous.Text = "0";
                this.quateviaTextboxNbJoMedHorHospi.Text = "0";
                this.quateviaTextboxNbJoMedTousMode.Text = "0";
                this.quateviaTextboxAnneeVisu.Text = "0";
            }
            else
            {
                // In modify mode the button shows the same string as the first grid column name,
                // and the loaded values stay in place.
                this.quateviaButtonValider.Text = StringResources.StringTable.OdhNTd3bZC(17460);
            }
            // Opening panel2 is also what enables the Ctrl+S shortcut.
            this.panel2.Enabled = true;
            this.quateviaButtonValider.Visible = true;
            this.quateviaButtonAnnuler.Visible = true;
        }

        /// <summary>
        /// Desactive les zones de saisies et les boutons de validation et d'annulation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NavigationInitEnabled()
        {
            // Closes edit mode. Ctrl+S checks panel2.Enabled, so it does nothing after this.
            this.panel2.Enabled = false;
            this.quateviaButtonValider.Visible = false;
            this.quateviaButtonAnnuler.Visible = false;
        }

        /// <summary>
        /// Disposes the component container when disposing, then lets FrmGeneric release its own
        /// resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates this form's group boxes, labels, numeric boxes and combos, repositions the
        /// inherited controls, and wires the handlers for search, validate, cancel, toolbar, grid
        /// cell click, the period-visu combo, the form KeyDown and DetailAction. None of these
        /// handlers run until this method has been called.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConsExtSpec));
            this.quateviaLabelMessage = new QUATEVIALabel();
            this.grpBoxEntete = new GroupBox();
            this.quateviaTextboxCODEsch = new QUATEVIATextboxNombre();
            this.quateviaTextboxNbJoNicharImRéa = new QUATEVIATextboxNombre();
            this.quateviaTextboxNbJoMedEnfant = new QUATEVIATextboxNombre();
            this.quateviaTextboxNbJoAxcPrinEnsanté = new QUATEVIATextboxNombre();
            this.quateviaTextboxCODEbrsp = new QUATEVIATextboxNombre();
            this.quateviaLabelCODEsch = new QUATEVIALabel();
            this.quateviaLabelNbJoMedEnfant = new QUATEVIALabel();
            this.quateviaLabelNbJoNicharImRéa = new QUATEVIALabel();
            this.quateviaLabelNbJoAcPrinEnsanté = new QUATEVIALabel();
            this.quateviaLabelCODEbrsp = new QUATEVIALabel();
            this.grpBoxRepartion = new GroupBox();
            this.quateviaLabelNbJoAxcPrinTous = new QUATEVIALabel();
            this.quateviaLabelNbJoMedTousMode = new QUATEVIALabel();
            this.quateviaTextboxAnneeVisu = new QUATEVIATextboxNombre();
            this.quateviaTextboxNbJoAxcPrinTous = new QUATEVIATextboxNombre();
            this.quateviaTextboxNbJoMedTousMode = new QUATEVIATextboxNombre();
            this.quateviaTextboxNbJoMedHorHospi = new QUATEVIATextboxNombre();
            this.quateviaLabelAnneeVisu = new QUATEVIALabel();
            this.quateviaLabelNbJoMedHorHospi = new QUATEVIALabel();
            this.grpBoxNicupsJournéeHospi = new GroupBox();
            this.quateviaComboBoxanesRes = new QUATEVIAComboBox();
            this.quateviaComboBoxNbLitLong = new QUATEVIAComboBox();
            this.quateviaComboBoxanesNouvNétanesAd = new QUATEVIAComboBox();
            this.quateviaComboBoxNbLitMt = new QUATEVIAComboBox();
            this.quateviaComboBoxNbLitSSR = new QUATEVIAComboBox();
            this.quateviaLabelanesRes = new QUATEVIALabel();
            this.quateviaLabelNbLitSSR = new QUATEVIALabel();
            this.quateviaLabelNbLitLong = new QUATEVIALabel();
            this.quateviaLabelNbLitMt = new QUATEVIALabel();
            this.quateviaLabelanesNouvNétanesAd = new QUATEVIALabel();
            this.quateviaComboBoxNbLitSI = new QUATEVIAComboBox();
            this.quateviaLabelNbLitSI = new QUATEVIALabel();
            this.panel1.SuspendLayout();
            this.panelDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panel2.SuspendLayout();
            this.grpBoxEntete.SuspendLayout();
            this.grpBoxRepartion.SuspendLayout();
            this.grpBoxNicupsJournéeHospi.SuspendLayout();
            this.SuspendLayout();
            // 
            // quateviaLabTitre
            // 
            this.quateviaLabTitre.Size = new Size(758, 50);
            // 
            // quateviaComboBoxFiltre
            // 
            this.quateviaComboBoxFiltre.Location = new Point(256, 0);
            // 
            // quateviaButtonRechercher
            // 
            this.quateviaButtonRechercher.Location = new Point(524, 2);
            this.quateviaButtonRechercher.Click += new EventHandler(this.quateviaButtonRechercher_Click);
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.BackColor = Color.Aqua;
            this.quateviaButtonValider.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaButtonValider.Location = new Point(276, 421);
            this.quateviaButtonValider.TabIndex = 12;
            this.quateviaButtonValider.Click += new EventHandler(this.Valider_Click);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaButtonAnnuler.Location = new Point(380, 421);
            this.quateviaButtonAnnuler.TabIndex = 0;
            this.quateviaButtonAnnuler.TabStop = false;
            this.quateviaButtonAnnuler.Click += new EventHandler(this.Annuler_Click);
            // 
            // QUATEVIATextbox
            // 
            this.QUATEVIATextbox.BackColor = Color.Aqua;
            this.QUATEVIATextbox.Location = new Point(-2, 351);
            this.QUATEVIATextbox.MaxLength = 10;
            this.QUATEVIATextbox.Size = new Size(16, 20);
            this.QUATEVIATextbox.TabIndex = 2;
            this.QUATEVIATextbox.TabStop = false;
            this.QUATEVIATextbox.Visible = false;
            // 
            // QUATEVIAComboBox
            // 
            this.QUATEVIAComboBox.BackColor = Color.Aqua;
            this.QUATEVIAComboBox.Location = new Point(89, 37);
            this.QUATEVIAComboBox.Size = new Size(430, 22);
            this.QUATEVIAComboBox.TabIndex = 1;
            this.QUATEVIAComboBox.SelectedIndexChanged += new EventHandler(this.QUATEVIAComboBox_SelectedIndexChanged);
            // 
            // imageListSupp
            // 
            this.imageListSupp.ImageStream = ((ImageListStreamer)(resources.GetObject(StringResources.StringTable.OdhNTd3bZC(19526))));
            this.imageListSupp.Images.SetKeyName(0, "");
            // 
            // imageListModif
            // 
            this.imageListModif.ImageStream = ((ImageListStreamer)(resources.GetObject(StringResources.StringTable.OdhNTd3bZC(19580))));
            this.imageListModif.Images.SetKeyName(0, "");
            // 
            // label1
            // 
            this.label1.Location = new Point(57, 367);
            this.label1.Size = new Size(80, 20);
            this.label1.Text = "";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.Location = new Point(-5, 351);
            this.label2.Size = new Size(104, 32);
            this.label2.Text = "";
            this.label2.Visible = false;
            // 
            // textBoxRecherche
            // 
            this.textBoxRecherche.Location = new Point(446, 2);
            this.textBoxRecherche.MaxLength = 20;
            this.textBoxRecherche.KeyDown += new KeyEventHandler(this.textBoxRecherche_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Location = new Point(0, 624);
            this.panel1.Size = new Size(758, 27);
            // 
            // quateviaLabelNbResultats
            // 
            this.quateviaLabelNbResultats.Location = new Point(614, 6);
            // 
            // panelDataGrid
            // 
            this.panelDataGrid.Location = new Point(2, 507);
            this.panelDataGrid.Size = new Size(746, 112);
            // 
            // _toolBar1
            // 
            this._toolBar1.Size = new Size(160, 42);
            this._toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.quateviaToolStripNouveau_ButtonClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grpBoxNicupsJournéeHospi);
            this.panel2.Controls.Add(this.quateviaLabelNbLitSI);
            this.panel2.Controls.Add(this.grpBoxRepartion);
            this.panel2.Controls.Add(this.quateviaComboBoxNbLitSI);
            this.panel2.Controls.Add(this.quateviaLabelMessage);
            this.panel2.Controls.Add(this.grpBoxEntete);
            this.panel2.Size = new Size(746, 454);
            this.panel2.Controls.SetChildIndex(this.grpBoxEntete, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaLabelMessage, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaComboBoxNbLitSI, 0);
            this.panel2.Controls.SetChildIndex(this.grpBoxRepartion, 0);
            this.panel2.Controls.SetChildIndex(this.label2, 0);
            this.panel2.Controls.SetChildIndex(this.label1, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaLabelNbLitSI, 0);
            this.panel2.Controls.SetChildIndex(this.grpBoxNicupsJournéeHospi, 0);
            // 
            // dataGridEx
            // 
            this.dataGridEx.Size = new Size(742, 108);
            this.dataGridEx.CellClick += new DataGridViewCellEventHandler(this.DataGridExtClick);
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9F, FontStyle.Bold);
            this.cmbPeriode.Location = new Point(570, 36);
            this.cmbPeriode.Size = new Size(120, 23);
            this.cmbPeriode.TabIndex = 12;
            // 
            // labelPeriode
            // 
            this.labelPeriode.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelPeriode.Location = new Point(525, 42);
            // 
            // quateviaCBPeriodeVisu
            // 
            this.quateviaCBPeriodeVisu.Location = new Point(150, 0);
            this.quateviaCBPeriodeVisu.SelectedIndexChanged += new EventHandler(this.quateviaCBPeriodeVisu_SelectedIndexChanged);
            // 
            // labelPeriodeVisu
            // 
            this.labelPeriodeVisu.Location = new Point(94, 0);
            // 
            // quateviaLabelMessage
            // 
            this.quateviaLabelMessage.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.quateviaLabelMessage.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelMessage.ForeColor = Color.Navy;
            this.quateviaLabelMessage.Location = new Point(3, -2);
            this.quateviaLabelMessage.Name = StringResources.StringTable.OdhNTd3bZC(19636);
            this.quateviaLabelMessage.Size = new Size(730, 40);
            this.quateviaLabelMessage.TabIndex = 95;
            this.quateviaLabelMessage.Text = StringResources.StringTable.OdhNTd3bZC(19666);
            this.quateviaLabelMessage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // grpBoxEntete
            // 
            this.grpBoxEntete.Controls.Add(this.quateviaTextboxCODEsch);
            this.grpBoxEntete.Controls.Add(this.quateviaTextboxNbJoNicharImRéa);
            this.grpBoxEntete.Controls.Add(this.quateviaTextboxNbJoMedEnfant);
            this.grpBoxEntete.Controls.Add(this.quateviaTextboxNbJoAxcPrinEnsanté);
            this.grpBoxEntete.Controls.Add(this.quateviaTextboxCODEbrsp);
            this.grpBoxEntete.Controls.Add(this.quateviaLabelCODEsch);
            this.grpBoxEntete.Controls.Add(this.quateviaLabelNbJoMedEnfant);
            this.grpBoxEntete.Controls.Add(this.quateviaLabelNbJoNicharImRéa);
            this.grpBoxEntete.Controls.Add(this.quateviaLabelNbJoAcPrinEnsanté);
            this.grpBoxEntete.Controls.Add(this.quateviaLabelCODEbrsp);
            this.grpBoxEntete.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.grpBoxEntete.Location = new Point(40, 60);
            this.grpBoxEntete.Name = StringResources.StringTable.OdhNTd3bZC(784);
            this.grpBoxEntete.Size = new Size(650, 100);
            this.grpBoxEntete.TabIndex = 96;
            this.grpBoxEntete.TabStop = false;
            this.grpBoxEntete.Text = StringResources.StringTable.OdhNTd3bZC(44540);
            // 
            // quateviaTextboxCODEsch
            // 
            this.quateviaTextboxCODEsch.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxCODEsch.Location = new Point(261, 23);
            this.quateviaTextboxCODEsch.MaxLength = 10;
            this.quateviaTextboxCODEsch.Name = StringResources.StringTable.OdhNTd3bZC(44608);
            this.quateviaTextboxCODEsch.Size = new Size(80, 22);
            this.quateviaTextboxCODEsch.TabIndex = 4;
            this.quateviaTextboxCODEsch.Text = "0";
            // 
            // quateviaTextboxNbJoNicharImRéa
            // 
            this.quateviaTextboxNbJoNicharImRéa.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxNbJoNicharImRéa.Location = new Point(261, 72);
            this.quateviaTextboxNbJoNicharImRéa.MaxLength = 10;
            this.quateviaTextboxNbJoNicharImRéa.Name = StringResources.StringTable.OdhNTd3bZC(44628);
            this.quateviaTextboxNbJoNicharImRéa.Size = new Size(80, 22);
            this.quateviaTextboxNbJoNicharImRéa.TabIndex = 4;
            this.quateviaTextboxNbJoNicharImRéa.Text = "0";
            // 
            // quateviaTextboxNbJoMedEnfant
            // 
            this.quateviaTextboxNbJoMedEnfant.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxNbJoMedEnfant.Location = new Point(562, 51);
            this.quateviaTextboxNbJoMedEnfant.MaxLength = 10;
            this.quateviaTextboxNbJoMedEnfant.Name = StringResources.StringTable.OdhNTd3bZC(44648);
            this.quateviaTextboxNbJoMedEnfant.Size = new Size(80, 22);
            this.quateviaTextboxNbJoMedEnfant.TabIndex = 4;
            this.quateviaTextboxNbJoMedEnfant.Text = "0";
            // 
            // quateviaTextboxNbJoAxcPrinEnsanté
            // 
            this.quateviaTextboxNbJoAxcPrinEnsanté.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxNbJoAxcPrinEnsanté.Location = new Point(261, 47);
            this.quateviaTextboxNbJoAxcPrinEnsanté.MaxLength = 10;
            this.quateviaTextboxNbJoAxcPrinEnsanté.Name = StringResources.StringTable.OdhNTd3bZC(44668);
            this.quateviaTextboxNbJoAxcPrinEnsanté.Size = new Size(80, 22);
            this.quateviaTextboxNbJoAxcPrinEnsanté.TabIndex = 4;
            this.quateviaTextboxNbJoAxcPrinEnsanté.Text = "0";
            // 
            // quateviaTextboxCODEbrsp
            // 
            this.quateviaTextboxCODEbrsp.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxCODEbrsp.Location = new Point(562, 23);
            this.quateviaTextboxCODEbrsp.MaxLength = 10;
            this.quateviaTextboxCODEbrsp.Name = StringResources.StringTable.OdhNTd3bZC(44692);
            this.quateviaTextboxCODEbrsp.Size = new Size(80, 22);
            this.quateviaTextboxCODEbrsp.TabIndex = 4;
            this.quateviaTextboxCODEbrsp.Text = "0";
            // 
            // quateviaLabelCODEsch
            // 
            this.quateviaLabelCODEsch.AutoSize = true;
            this.quateviaLabelCODEsch.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelCODEsch.ForeColor = SystemColors.ControlText;
            this.quateviaLabelCODEsch.Location = new Point(8, 28);
            this.quateviaLabelCODEsch.Name = StringResources.StringTable.OdhNTd3bZC(19878);
            this.quateviaLabelCODEsch.Size = new Size(244, 13);
            this.quateviaLabelCODEsch.TabIndex = 0;
            this.quateviaLabelCODEsch.Text = StringResources.StringTable.OdhNTd3bZC(44726);
            // 
            // quateviaLabelNbJoMedEnfant
            // 
            this.quateviaLabelNbJoMedEnfant.Anchor = AnchorStyles.None;
            this.quateviaLabelNbJoMedEnfant.AutoSize = true;
            this.quateviaLabelNbJoMedEnfant.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbJoMedEnfant.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbJoMedEnfant.Location = new Point(386, 56);
            this.quateviaLabelNbJoMedEnfant.Name = StringResources.StringTable.OdhNTd3bZC(23856);
            this.quateviaLabelNbJoMedEnfant.Size = new Size(178, 13);
            this.quateviaLabelNbJoMedEnfant.TabIndex = 0;
            this.quateviaLabelNbJoMedEnfant.Text = StringResources.StringTable.OdhNTd3bZC(44812);
            // 
            // quateviaLabelNbJoNicharImRéa
            // 
            this.quateviaLabelNbJoNicharImRéa.Anchor = AnchorStyles.None;
            this.quateviaLabelNbJoNicharImRéa.AutoSize = true;
            this.quateviaLabelNbJoNicharImRéa.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbJoNicharImRéa.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbJoNicharImRéa.Location = new Point(6, 77);
            this.quateviaLabelNbJoNicharImRéa.Name = StringResources.StringTable.OdhNTd3bZC(31016);
            this.quateviaLabelNbJoNicharImRéa.Size = new Size(249, 13);
            this.quateviaLabelNbJoNicharImRéa.TabIndex = 0;
            this.quateviaLabelNbJoNicharImRéa.Text = StringResources.StringTable.OdhNTd3bZC(44878);
            // 
            // quateviaLabelNbJoAcPrinEnsanté
            // 
            this.quateviaLabelNbJoAcPrinEnsanté.Anchor = AnchorStyles.None;
            this.quateviaLabelNbJoAcPrinEnsanté.AutoSize = true;
            this.quateviaLabelNbJoAcPrinEnsanté.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbJoAcPrinEnsanté.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbJoAcPrinEnsanté.Location = new Point(6, 53);
            this.quateviaLabelNbJoAcPrinEnsanté.Name = StringResources.StringTable.OdhNTd3bZC(20328);
            this.quateviaLabelNbJoAcPrinEnsanté.Size = new Size(204, 13);
            this.quateviaLabelNbJoAcPrinEnsanté.TabIndex = 0;
            this.quateviaLabelNbJoAcPrinEnsanté.Text = StringResources.StringTable.OdhNTd3bZC(44968);
            // 
            // quateviaLabelCODEbrsp
            // 
            this.quateviaLabelCODEbrsp.Anchor = AnchorStyles.None;
            this.quateviaLabelCODEbrsp.AutoSize = true;
            this.quateviaLabelCODEbrsp.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelCODEbrsp.ForeColor = SystemColors.ControlText;
            this.quateviaLabelCODEbrsp.Location = new Point(386, 28);
            this.quateviaLabelCODEbrsp.Name = StringResources.StringTable.OdhNTd3bZC(19666);
            this.quateviaLabelCODEbrsp.Size = new Size(141, 13);
            this.quateviaLabelCODEbrsp.TabIndex = 0;
            this.quateviaLabelCODEbrsp.Text = StringResources.StringTable.OdhNTd3bZC(45044);
            // 
            // grpBoxRepartion
            // 
            this.grpBoxRepartion.Controls.Add(this.quateviaLabelNbJoAxcPrinTous);
            this.grpBoxRepartion.Controls.Add(this.quateviaLabelNbJoMedTousMode);
            this.grpBoxRepartion.Controls.Add(this.quateviaTextboxAnneeVisu);
            this.grpBoxRepartion.Controls.Add(this.quateviaTextboxNbJoAxcPrinTous);
            this.grpBoxRepartion.Controls.Add(this.quateviaTextboxNbJoMedTousMode);
            this.grpBoxRepartion.Controls.Add(this.quateviaTextboxNbJoMedHorHospi);
            this.grpBoxRepartion.Controls.Add(this.quateviaLabelAnneeVisu);
            this.grpBoxRepartion.Controls.Add(this.quateviaLabelNbJoMedHorHospi);
            this.grpBoxRepartion.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.grpBoxRepartion.Location = new Point(40, 166);
            this.grpBoxRepartion.Name = StringResources.StringTable.OdhNTd3bZC(20116);
            this.grpBoxRepartion.Size = new Size(650, 101);
            this.grpBoxRepartion.TabIndex = 97;
            this.grpBoxRepartion.TabStop = false;
            this.grpBoxRepartion.Text = StringResources.StringTable.OdhNTd3bZC(45098);
            // 
            // quateviaLabelNbJoAxcPrinTous
            // 
            this.quateviaLabelNbJoAxcPrinTous.Anchor = AnchorStyles.None;
            this.quateviaLabelNbJoAxcPrinTous.AutoSize = true;
            this.quateviaLabelNbJoAxcPrinTous.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbJoAxcPrinTous.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbJoAxcPrinTous.Location = new Point(41, 36);
            this.quateviaLabelNbJoAxcPrinTous.Name = StringResources.StringTable.OdhNTd3bZC(31246);
            this.quateviaLabelNbJoAxcPrinTous.Size = new Size(187, 13);
            this.quateviaLabelNbJoAxcPrinTous.TabIndex = 0;
            this.quateviaLabelNbJoAxcPrinTous.Text = StringResources.StringTable.OdhNTd3bZC(45278);
            // 
            // quateviaLabelNbJoMedTousMode
            // 
            this.quateviaLabelNbJoMedTousMode.Anchor = AnchorStyles.None;
            this.quateviaLabelNbJoMedTousMode.AutoSize = true;
            this.quateviaLabelNbJoMedTousMode.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbJoMedTousMode.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbJoMedTousMode.Location = new Point(41, 68);
            this.quateviaLabelNbJoMedTousMode.Name = StringResources.StringTable.OdhNTd3bZC(38916);
            this.quateviaLabelNbJoMedTousMode.Size = new Size(192, 13);
            this.quateviaLabelNbJoMedTousMode.TabIndex = 0;
            this.quateviaLabelNbJoMedTousMode.Text = StringResources.StringTable.OdhNTd3bZC(45344);
            // 
            // quateviaTextboxAnneeVisu
            // 
            this.quateviaTextboxAnneeVisu.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxAnneeVisu.Location = new Point(562, 58);
            this.quateviaTextboxAnneeVisu.MaxLength = 3;
            this.quateviaTextboxAnneeVisu.Name = StringResources.StringTable.OdhNTd3bZC(42202);
            this.quateviaTextboxAnneeVisu.Size = new Size(50, 22);
            this.quateviaTextboxAnneeVisu.TabIndex = 4;
            this.quateviaTextboxAnneeVisu.Text = "0";
            // 
            // quateviaTextboxNbJoAxcPrinTous
            // 
            this.quateviaTextboxNbJoAxcPrinTous.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxNbJoAxcPrinTous.Location = new Point(261, 27);
            this.quateviaTextboxNbJoAxcPrinTous.MaxLength = 3;
            this.quateviaTextboxNbJoAxcPrinTous.Name = StringResources.StringTable.OdhNTd3bZC(42122);
            this.quateviaTextboxNbJoAxcPrinTous.Size = new Size(50, 22);
            this.quateviaTextboxNbJoAxcPrinTous.TabIndex = 4;
            this.quateviaTextboxNbJoAxcPrinTous.Text = "0";
            // 
            // quateviaTextboxNbJoMedTousMode
            // 
            this.quateviaTextboxNbJoMedTousMode.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxNbJoMedTousMode.Location = new Point(261, 63);
            this.quateviaTextboxNbJoMedTousMode.MaxLength = 3;
            this.quateviaTextboxNbJoMedTousMode.Name = StringResources.StringTable.OdhNTd3bZC(42176);
            this.quateviaTextboxNbJoMedTousMode.Size = new Size(50, 22);
            this.quateviaTextboxNbJoMedTousMode.TabIndex = 4;
            this.quateviaTextboxNbJoMedTousMode.Text = "0";
            // 
            // quateviaTextboxNbJoMedHorHospi
            // 
            this.quateviaTextboxNbJoMedHorHospi.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxNbJoMedHorHospi.Location = new Point(562, 31);
            this.quateviaTextboxNbJoMedHorHospi.MaxLength = 3;
            this.quateviaTextboxNbJoMedHorHospi.Name = StringResources.StringTable.OdhNTd3bZC(42152);
            this.quateviaTextboxNbJoMedHorHospi.Size = new Size(50, 22);
            this.quateviaTextboxNbJoMedHorHospi.TabIndex = 4;
            this.quateviaTextboxNbJoMedHorHospi.Text = "0";
            // 
            // quateviaLabelAnneeVisu
            // 
            this.quateviaLabelAnneeVisu.Anchor = AnchorStyles.None;
            this.quateviaLabelAnneeVisu.AutoSize = true;
            this.quateviaLabelAnneeVisu.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelAnneeVisu.ForeColor = SystemColors.ControlText;
            this.quateviaLabelAnneeVisu.Location = new Point(353, 67);
            this.quateviaLabelAnneeVisu.Name = StringResources.StringTable.OdhNTd3bZC(20352);
            this.quateviaLabelAnneeVisu.Size = new Size(204, 13);
            this.quateviaLabelAnneeVisu.TabIndex = 0;
            this.quateviaLabelAnneeVisu.Text = StringResources.StringTable.OdhNTd3bZC(45410);
            // 
            // quateviaLabelNbJoMedHorHospi
            // 
            this.quateviaLabelNbJoMedHorHospi.Anchor = AnchorStyles.None;
            this.quateviaLabelNbJoMedHorHospi.AutoSize = true;
            this.quateviaLabelNbJoMedHorHospi.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbJoMedHorHospi.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbJoMedHorHospi.Location = new Point(353, 36);
            this.quateviaLabelNbJoMedHorHospi.Name = StringResources.StringTable.OdhNTd3bZC(23880);
            this.quateviaLabelNbJoMedHorHospi.Size = new Size(185, 13);
            this.quateviaLabelNbJoMedHorHospi.TabIndex = 0;
            this.quateviaLabelNbJoMedHorHospi.Text = StringResources.StringTable.OdhNTd3bZC(45480);
            // 
            // grpBoxNicupsJournéeHospi
            // 
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaComboBoxanesRes);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaComboBoxNbLitLong);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaComboBoxanesNouvNétanesAd);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaComboBoxNbLitMt);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaComboBoxNbLitSSR);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaLabelanesRes);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaLabelNbLitSSR);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaLabelNbLitLong);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaLabelNbLitMt);
            this.grpBoxNicupsJournéeHospi.Controls.Add(this.quateviaLabelanesNouvNétanesAd);
            this.grpBoxNicupsJournéeHospi.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.grpBoxNicupsJournéeHospi.Location = new Point(40, 273);
            this.grpBoxNicupsJournéeHospi.Name = StringResources.StringTable.OdhNTd3bZC(38634);
            this.grpBoxNicupsJournéeHospi.Size = new Size(650, 140);
            this.grpBoxNicupsJournéeHospi.TabIndex = 97;
            this.grpBoxNicupsJournéeHospi.TabStop = false;
            this.grpBoxNicupsJournéeHospi.Text = StringResources.StringTable.OdhNTd3bZC(45544);
            // 
            // quateviaComboBoxanesRes
            // 
            this.quateviaComboBoxanesRes.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxanesRes.FormattingEnabled = true;
            this.quateviaComboBoxanesRes.Location = new Point(306, 111);
            this.quateviaComboBoxanesRes.Name = StringResources.StringTable.OdhNTd3bZC(45682);
            this.quateviaComboBoxanesRes.Size = new Size(190, 24);
            this.quateviaComboBoxanesRes.TabIndex = 5;
            // 
            // quateviaComboBoxNbLitLong
            // 
            this.quateviaComboBoxNbLitLong.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxNbLitLong.FormattingEnabled = true;
            this.quateviaComboBoxNbLitLong.Location = new Point(374, 66);
            this.quateviaComboBoxNbLitLong.Name = StringResources.StringTable.OdhNTd3bZC(45736);
            this.quateviaComboBoxNbLitLong.Size = new Size(190, 24);
            this.quateviaComboBoxNbLitLong.TabIndex = 5;
            // 
            // quateviaComboBoxanesNouvNétanesAd
            // 
            this.quateviaComboBoxanesNouvNétanesAd.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxanesNouvNétanesAd.FormattingEnabled = true;
            this.quateviaComboBoxanesNouvNétanesAd.Location = new Point(374, 19);
            this.quateviaComboBoxanesNouvNétanesAd.Name = StringResources.StringTable.OdhNTd3bZC(45782);
            this.quateviaComboBoxanesNouvNétanesAd.Size = new Size(190, 24);
            this.quateviaComboBoxanesNouvNétanesAd.TabIndex = 5;
            this.quateviaComboBoxanesNouvNétanesAd.SelectedIndexChanged += new EventHandler(this.DetailAction);
            // 
            // quateviaComboBoxNbLitMt
            // 
            this.quateviaComboBoxNbLitMt.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxNbLitMt.FormattingEnabled = true;
            this.quateviaComboBoxNbLitMt.Location = new Point(128, 44);
            this.quateviaComboBoxNbLitMt.Name = StringResources.StringTable.OdhNTd3bZC(45846);
            this.quateviaComboBoxNbLitMt.Size = new Size(190, 24);
            this.quateviaComboBoxNbLitMt.TabIndex = 5;
            // 
            // quateviaComboBoxNbLitSSR
            // 
            this.quateviaComboBoxNbLitSSR.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxNbLitSSR.FormattingEnabled = true;
            this.quateviaComboBoxNbLitSSR.Location = new Point(117, 89);
            this.quateviaComboBoxNbLitSSR.Name = StringResources.StringTable.OdhNTd3bZC(45886);
            this.quateviaComboBoxNbLitSSR.Size = new Size(190, 24);
            this.quateviaComboBoxNbLitSSR.TabIndex = 5;
            // 
            // quateviaLabelanesRes
            // 
            this.quateviaLabelanesRes.Anchor = AnchorStyles.None;
            this.quateviaLabelanesRes.AutoSize = true;
            this.quateviaLabelanesRes.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelanesRes.ForeColor = SystemColors.ControlText;
            this.quateviaLabelanesRes.Location = new Point(7, 116);
            this.quateviaLabelanesRes.Name = StringResources.StringTable.OdhNTd3bZC(40146);
            this.quateviaLabelanesRes.Size = new Size(299, 13);
            this.quateviaLabelanesRes.TabIndex = 0;
            this.quateviaLabelanesRes.Text = StringResources.StringTable.OdhNTd3bZC(45928);
            // 
            // quateviaLabelNbLitSSR
            // 
            this.quateviaLabelNbLitSSR.Anchor = AnchorStyles.None;
            this.quateviaLabelNbLitSSR.AutoSize = true;
            this.quateviaLabelNbLitSSR.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbLitSSR.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbLitSSR.Location = new Point(8, 94);
            this.quateviaLabelNbLitSSR.Name = StringResources.StringTable.OdhNTd3bZC(40042);
            this.quateviaLabelNbLitSSR.Size = new Size(103, 13);
            this.quateviaLabelNbLitSSR.TabIndex = 0;
            this.quateviaLabelNbLitSSR.Text = StringResources.StringTable.OdhNTd3bZC(46036);
            // 
            // quateviaLabelNbLitLong
            // 
            this.quateviaLabelNbLitLong.Anchor = AnchorStyles.None;
            this.quateviaLabelNbLitLong.AutoSize = true;
            this.quateviaLabelNbLitLong.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbLitLong.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbLitLong.Location = new Point(6, 71);
            this.quateviaLabelNbLitLong.Name = StringResources.StringTable.OdhNTd3bZC(39110);
            this.quateviaLabelNbLitLong.Size = new Size(364, 13);
            this.quateviaLabelNbLitLong.TabIndex = 0;
            this.quateviaLabelNbLitLong.Text = StringResources.StringTable.OdhNTd3bZC(46072);
            // 
            // quateviaLabelNbLitMt
            // 
            this.quateviaLabelNbLitMt.Anchor = AnchorStyles.None;
            this.quateviaLabelNbLitMt.AutoSize = true;
            this.quateviaLabelNbLitMt.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbLitMt.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbLitMt.Location = new Point(7, 49);
            this.quateviaLabelNbLitMt.Name = StringResources.StringTable.OdhNTd3bZC(39012);
            this.quateviaLabelNbLitMt.Size = new Size(124, 13);
            this.quateviaLabelNbLitMt.TabIndex = 0;
            this.quateviaLabelNbLitMt.Text = StringResources.StringTable.OdhNTd3bZC(46204);
            // 
            // quateviaLabelanesNouvNétanesAd
            // 
            this.quateviaLabelanesNouvNétanesAd.Anchor = AnchorStyles.None;
            this.quateviaLabelanesNouvNétanesAd.AutoSize = true;
            this.quateviaLabelanesNouvNétanesAd.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelanesNouvNétanesAd.ForeColor = SystemColors.ControlText;
            this.quateviaLabelanesNouvNétanesAd.Location = new Point(6, 24);
            this.quateviaLabelanesNouvNétanesAd.Name = StringResources.StringTable.OdhNTd3bZC(39208);
            this.quateviaLabelanesNouvNétanesAd.Size = new Size(368, 13);
            this.quateviaLabelanesNouvNétanesAd.TabIndex = 0;
            this.quateviaLabelanesNouvNétanesAd.Text = StringResources.StringTable.OdhNTd3bZC(46250);
            // 
            // quateviaComboBoxNbLitSI
            // 
            this.quateviaComboBoxNbLitSI.Font = new Font(StringResources.StringTable.OdhNTd3bZC(19512), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxNbLitSI.FormattingEnabled = true;
            this.quateviaComboBoxNbLitSI.Location = new Point(77, 34);
            this.quateviaComboBoxNbLitSI.Name = StringResources.StringTable.OdhNTd3bZC(26084);
            this.quateviaComboBoxNbLitSI.Size = new Size(40, 24);
            this.quateviaComboBoxNbLitSI.TabIndex = 5;
            this.quateviaComboBoxNbLitSI.Visible = false;
            // 
            // quateviaLabelNbLitSI
            // 
            this.quateviaLabelNbLitSI.Font = new Font(StringResources.StringTable.OdhNTd3bZC(114), 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.quateviaLabelNbLitSI.ForeColor = SystemColors.ControlText;
            this.quateviaLabelNbLitSI.Location = new Point(47, 42);
            this.quateviaLabelNbLitSI.Name = StringResources.StringTable.OdhNTd3bZC(31208);
            this.quateviaLabelNbLitSI.Size = new Size(36, 13);
            this.quateviaLabelNbLitSI.TabIndex = 0;
            this.quateviaLabelNbLitSI.Text = StringResources.StringTable.OdhNTd3bZC(31234);
            // 
            // FrmConsExtSpec
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.ClientSize = new Size(758, 650);
            this.Name = StringResources.StringTable.OdhNTd3bZC(46382);
            this.KeyDown += new KeyEventHandler(this.ExtConsultationSpecifique_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.grpBoxEntete.ResumeLayout(false);
            this.grpBoxEntete.PerformLayout();
            this.grpBoxRepartion.ResumeLayout(false);
            this.grpBoxRepartion.PerformLayout();
            this.grpBoxNicupsJournéeHospi.ResumeLayout(false);
            this.grpBoxNicupsJournéeHospi.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Convertit une chaîne dans le type demandé, ou renvoie la valeur par défaut
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T SafeConvert<T>(string s, T defaultValue)
        {
            // Converts with Convert.ChangeType under the current culture. For int, "12" gives 12,
            // while "1.5" (FormatException) or "99999999999" (OverflowException) give
            // defaultValue.
            try
            {
                // Null and "" return the default without attempting a conversion.
                if (string.IsNullOrEmpty(s)) return defaultValue;
                return (T)Convert.ChangeType(s, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Ajoute ou modifie les infos de la ligne séléctionnée
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Valider_Click(object sender, EventArgs e)
        {
            /* Ci-dessous clé de la table et affectation des valeurs*/
            string[] _cleValeurTable = { this.quateviaComboBoxNbLitSI.SelectedValue.ToString() };
            // The uniqueness key is the CODE column, with the value selected in NbLitSI.
            string[] _champsCleTable = { "CODE" };
            // Same table name that the constructor lookup and the delete use.
            string _nomTable = StringResources.StringTable.OdhNTd3bZC(12578);
            // The AppSettings value under _FiNomAffichage is appended to the application path. A
            // missing key yields null, and concatenating null adds nothing.
            string _cheminFichier = this._Util._PathApplication + ConfigurationManager.AppSettings[this._FiNomAffichage];
            // Builds the uniqueness condition text from the table name, _numFi and _periodeVisu,
            // then passes it to TestUnicite.
            string _cleUnicite = StringResources.StringTable.OdhNTd3bZC(20422) + _nomTable + StringResources.StringTable.OdhNTd3bZC(20440) + _nomTable + StringResources.StringTable.OdhNTd3bZC(20500) + _numFi + StringResources.StringTable.OdhNTd3bZC(20524) + _nomTable + StringResources.StringTable.OdhNTd3bZC(20540) + _periodeVisu + StringResources.StringTable.OdhNTd3bZC(20568);
            try
            {
                // The four boxes of the second group must sum to at most 100: 40+30+20+15=105 is
                // rejected before any write, and 100 passes. A non-numeric box makes
                // Convert.ToInt32 throw, which lands in the catch.
                if ((Convert.ToInt32(this.quateviaTextboxNbJoAxcPrinTous.Text) +
                    Convert.ToInt32(this.quateviaTextboxNbJoMedHorHospi.Text) +
                    Convert.ToInt32(this.quateviaTextboxNbJoMedTousMode.Text) +
                    Convert.ToInt32(this.quateviaTextboxAnneeVisu.Text)) > 100)
                {
                    MessageBox.Show("Vous devez saisir un nombre inférieur à 31", StringResources.StringTable.OdhNTd3bZC(1716), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // The formatted line is only checked against the file's format (nothing is written
                // to the file). The uniqueness test and the database write run after it.
                this._Util.SaisieValide(_cheminFichier, this.GetMessageSaisieExtSpe());
                // Add branch; the other branch updates the row identified by _idLigne.
                if (this.actionDetail == StringResources.StringTable.OdhNTd3bZC(19480))
                {
                    // In add mode the last argument is a fixed marker, whereas the modify branch
                    // passes _idLigne.
                    this._Util.TestUnicite(_champsCleTable, _cleValeurTable, _nomTable, StringResources.StringTable.OdhNTd3bZC(20574), _cleUnicite, StringResources.StringTable.OdhNTd3bZC(20590));
                    // Inserts 19 columns whose values follow the names by position. Text boxes go
                    // through SafeConvert with default 0 and combos with default 1, so a blank box
                    // is stored as "0".
                    AccesBD.do_REQ_AJOUT(StringResources.StringTable.OdhNTd3bZC(12578),
                        new string[]
                            {
                                "LibelleFI",
                                StringResources.StringTable.OdhNTd3bZC(17514),
                                "NumFI",
                                "Periode",
                                "CODE",
                                StringResources.StringTable.OdhNTd3bZC(41998),
                                StringResources.StringTable.OdhNTd3bZC(42026),
                                StringResources.StringTable.OdhNTd3bZC(42058),
                                StringResources.StringTable.OdhNTd3bZC(42082),
                                StringResources.StringTable.OdhNTd3bZC(42102),
                                StringResources.StringTable.OdhNTd3bZC(42122),
                                StringResources.StringTable.OdhNTd3bZC(42152),
                                StringResources.StringTable.OdhNTd3bZC(42176),
                                StringResources.StringTable.OdhNTd3bZC(42202),
                                StringResources.StringTable.OdhNTd3bZC(42234),
                                StringResources.StringTable.OdhNTd3bZC(42274),
                                StringResources.StringTable.OdhNTd3bZC(42300),
                                StringResources.StringTable.OdhNTd3bZC(42336),
                                StringResources.StringTable.OdhNTd3bZC(42360)
                            }
                        , new string[]
                            {
                                this._libelleFI,
                                this._FiNomAffichage,
                                this._numFi,
                                this._periodeVisu,
                                this.quateviaComboBoxNbLitSI.SelectedValue.ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxCODEsch.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxCODEbrsp.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxNbJoAxcPrinEnsanté.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxNbJoMedEnfant.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxNbJoNicharImRéa.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxNbJoAxcPrinTous.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxNbJoMedHorHospi.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxNbJoMedTousMode.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaTextboxAnneeVisu.Text, 0).ToString(),
                                this.SafeConvert<int>(this.quateviaComboBoxanesNouvNétanesAd.SelectedValue.ToString(), 1).ToString(),
                                this.SafeConvert<int>(this.quateviaComboBoxNbLitMt.SelectedValue.ToString(), 1).ToString(),
                                this.SafeConvert<int>(this.quateviaComboBoxNbLitLong.SelectedValue.ToString(), 1).ToString(),
                                this.SafeConvert<int>(this.quateviaComboBoxNbLitSSR.SelectedValue.ToString(), 1).ToString(),
                                this.SafeConvert<int>(this.quateviaComboBoxanesRes.SelectedValue.ToString(), 1).ToString()
                            }
                        );
                    // actionDetail is still the add marker, so this zeroes the boxes and leaves
                    // the panel open for another entry.
                    this.NavigationNouveauEnabled();
                    // Reloads the grid with the current _sql so the new row shows.
                    this.RefreshDG();
                }
                else
                {
                    // The current row's key is passed, so the uniqueness test can tell the row
                    // apart from the one being edited.
                    this._Util.TestUnicite(_champsCleTable, _cleValeurTable, _nomTable, StringResources.StringTable.OdhNTd3bZC(20574), _cleUnicite, this._idLigne);
                    // Updates by key column = _idLigne. LibelleFI, the display-name column and
                    // NumFI are not in the updated list, so a modify leaves them as stored.
                    AccesBD.do_REQ_MODIFICATION(StringResources.StringTable.OdhNTd3bZC(12578),
                        new string[]
                        {
                            StringResources.StringTable.OdhNTd3bZC(17502)
                        }
                        , new string[]
                        {
                            this._idLigne
                        }
                        , new string[]
                        {
                            "Periode",
                            "CODE",
                            StringResources.StringTable.OdhNTd3bZC(41998),
                            StringResources.StringTable.OdhNTd3bZC(42026),
                            StringResources.StringTable.OdhNTd3bZC(42058),
                            StringResources.StringTable.OdhNTd3bZC(42082),
                            StringResources.StringTable.OdhNTd3bZC(42102),
                            StringResources.StringTable.OdhNTd3bZC(42122),
                            StringResources.StringTable.OdhNTd3bZC(42152),
                            StringResources.StringTable.OdhNTd3bZC(42176),
                            StringResources.StringTable.OdhNTd3bZC(42202),
                            StringResources.StringTable.OdhNTd3bZC(42234),
                            StringResources.StringTable.OdhNTd3bZC(42274),
                            StringResources.StringTable.OdhNTd3bZC(42300),
                            StringResources.StringTable.OdhNTd3bZC(42336),
                            StringResources.StringTable.OdhNTd3bZC(42360)
                        }
                        , new string[]
                        {
                            this._periodeVisu,
                            this.quateviaComboBoxNbLitSI.SelectedValue.ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxCODEsch.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxCODEbrsp.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxNbJoAxcPrinEnsanté.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxNbJoMedEnfant.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxNbJoNicharImRéa.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxNbJoAxcPrinTous.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxNbJoMedHorHospi.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxNbJoMedTousMode.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaTextboxAnneeVisu.Text, 0).ToString(),
                            this.SafeConvert<int>(this.quateviaComboBoxanesNouvNétanesAd.SelectedValue.ToString(), 1).ToString(),
                            this.SafeConvert<int>(this.quateviaComboBoxNbLitMt.SelectedValue.ToString(), 1).ToString(),
                            this.SafeConvert<int>(this.quateviaComboBoxNbLitLong.SelectedValue.ToString(), 1).ToString(),
                            this.SafeConvert<int>(this.quateviaComboBoxNbLitSSR.SelectedValue.ToString(), 1).ToString(),
                            this.SafeConvert<int>(this.quateviaComboBoxanesRes.SelectedValue.ToString(), 1).ToString()
                        });
                    // After a modify the panel closes, unlike after an add.
                    this.NavigationInitEnabled();
                    this.RefreshDG();
                }
            }
            catch (Exception exception)
            {
                // Any failure in the share check, the format check, the uniqueness test or the
                // database call ends here. The panel state is left unchanged.
                MessageBox.Show(StringResources.StringTable.OdhNTd3bZC(20604) + Environment.NewLine + exception.GetBaseException().Message, StringResources.StringTable.OdhNTd3bZC(1716), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Annule la modification ou l'ajout d'une ligne
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Annuler_Click(object sender, EventArgs e)
        {
            // Closes the panel without clearing the controls; the next row click reloads them.
            this.NavigationInitEnabled();
        }

        /// <summary>
        /// Concatène les valeurs saisies dans une chaine de caractères pour le message de sauvegarde
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetMessageSaisieExtSpe()
        {
            // Builds one fixed-width line. The identifiers are left-aligned to 9, 3, 4 and 2
            // characters, NbLitSI is zero-padded to 2, five boxes are right-aligned to 10, four to
            // 3, and each of the five combo keys takes at least 1. The minimum length is 87, and
            // longer values are not truncated, so they shift every later field.
            string _res = "";
            _res = _res + this._libelleFI.PadRight(9) + this._FiNomAffichage.PadRight(3) + this._numFi.PadRight(4) + this._periodeVisu.PadRight(2);
            // A selected code "5" becomes "05".
            _res = _res + this.quateviaComboBoxNbLitSI.SelectedValue.ToString().PadLeft(2, '0');
            // Uses the raw box text, not the SafeConvert value written to the database, so "123"
            // becomes seven spaces followed by "123".
            _res = _res + this.quateviaTextboxCODEsch.Text.PadLeft(10);
            _res = _res + this.quateviaTextboxCODEbrsp.Text.PadLeft(10);
            _res = _res + this.quateviaTextboxNbJoAxcPrinEnsanté.Text.PadLeft(10);
            _res = _res + this.quateviaTextboxNbJoMedEnfant.Text.PadLeft(10);
            _res = _res + this.quateviaTextboxNbJoNicharImRéa.Text.PadLeft(10);
            _res = _res + this.quateviaTextboxNbJoAxcPrinTous.Text.PadLeft(3);
            _res = _res + this.quateviaTextboxNbJoMedHorHospi.Text.PadLeft(3);
            _res = _res + this.quateviaTextboxNbJoMedTousMode.Text.PadLeft(3);
            _res = _res + this.quateviaTextboxAnneeVisu.Text.PadLeft(3);
            _res = _res + this.quateviaComboBoxanesNouvNétanesAd.SelectedValue.ToString().PadRight(1);
            _res = _res + this.quateviaComboBoxNbLitMt.SelectedValue.ToString().PadRight(1);
            _res = _res + this.quateviaComboBoxNbLitLong.SelectedValue.ToString().PadRight(1);
            _res = _res + this.quateviaComboBoxNbLitSSR.SelectedValue.ToString().PadRight(1);
            _res = _res + this.quateviaComboBoxanesRes.SelectedValue.ToString().PadRight(1);

            // Valider_Click passes this line to SaisieValide together with the file path.
            return _res;
        }

        /// <summary>
        /// recharge le dataGrid
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void quateviaCBPeriodeVisu_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // A change of the visualised period reruns the search with the current text and
            // filter.
            quateviaButtonRechercher_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// S'occupe des touches du clavier
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtConsultationSpecifique_KeyDown(object objet, System.Windows.Forms.KeyEventArgs et_evenement)
	    {
		    // Ctrl+N calls the toolbar handler with the Nouveau button, starting add mode just
		    // like a click on it.
		    if (et_evenement.Control && et_evenement.KeyCode == System.Windows.Forms.Keys.N)
		    {
			    quateviaToolStripNouveau_ButtonClick(_toolBar1, new ToolBarButtonClickEventArgs(toolBarButtonNouveau));
		    }
		    if (et_evenement.Control && et_evenement.KeyCode == System.Windows.Forms.Keys.S && this.panel2.Enabled)
		    {
			    // Ctrl+S calls the same handler as the validate button, only while the edit panel is open.
			    Valider_Click(this, EventArgs.Empty);
		    }		
		    // F5 reruns the current _sql in any mode, without touching the entry controls.
		    if (et_evenement.KeyCode == System.Windows.Forms.Keys.F5)
		    {
			    RefreshDG();
		    }
        }

        /// <summary>
        /// Runs when anesNouvNétanesAd changes. Key "1" resets the four dependent combos to their
        /// first entry and disables them; any other key enables them and keeps their selections.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DetailAction(object sender, EventArgs e)
        {
            if (quateviaComboBoxanesNouvNétanesAd.SelectedValue.ToString() == "1")
            {
                this.quateviaComboBoxNbLitMt.SelectedIndex = 0;
                this.quateviaComboBoxNbLitMt.Enabled = false;
                this.quateviaComboBoxNbLitLong.SelectedIndex = 0;
                this.quateviaComboBoxNbLitLong.Enabled = false;
                this.quateviaComboBoxNbLitSSR.SelectedIndex = 0;
                this.quateviaComboBoxNbLitSSR.Enabled = false;
                this.quateviaComboBoxanesRes.SelectedIndex = 0;
                this.quateviaComboBoxanesRes.Enabled = false;
            }
            else
            {
                this.quateviaComboBoxNbLitMt.Enabled = true;
                this.quateviaComboBoxNbLitLong.Enabled = true;
                this.quateviaComboBoxNbLitSSR.Enabled = true;
                this.quateviaComboBoxanesRes.Enabled = true;
            }
        }

        /// <summary>
        /// Handles SelectedIndexChanged of the inherited combo filled with NbLitSI; a selection
        /// change runs no action here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void QUATEVIAComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch
            {
                /* RAS */
            }
        }
    }
}
