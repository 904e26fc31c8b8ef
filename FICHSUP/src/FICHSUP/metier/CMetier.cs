/*
 * Checks fixed-width record files and loads their data into database tables for a Windows Forms
 * tool. It reads configuration lists and XML reference tables, binds those tables to list controls
 * and styles and sizes DataGrid columns. It also builds title and log text, filters input lines by
 * FINESS, type and period into an output file, and groups staged tables into destination tables.
 * All database work goes through the AccesBD given to the constructor and a DatabaseProcessor
 * built on it, which supplies parameter lookups and generated SQL. GroupTable runs ordered
 * statements and reads work tables T1 and T2 between the processor's statements, so the order of
 * those calls matters. Log files are opened and closed on each write, and several methods also
 * show message boxes.
 */
using System;

using QUATEVIA.API.PP.UTILS.BD;

using FICHSUP.BDD;
using FICHSUP.Format;

using QUATEVIA.API.PP.UTILS.DESIGN;

using System.Text;
using System.IO;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace FICHSUP.metier
{
    /// <summary>
    /// Keeps no state besides the two database helpers; each method creates its own FormatChecker
    /// or CFonctions when it needs one, so nothing carries over between calls except what the
    /// database and files hold.
    /// </summary>
    public class CMetier
    {
        /// <summary>
        /// Builds SQL text for grouping, copying and size checks, reads and writes application
        /// parameters, and extracts column names and sizes from reference tables; created in the
        /// constructor over the same AccesBD.
        /// </summary>
        private DatabaseProcessor m_oTrtBD;
        /// <summary>
        /// Runs statements: doREQ_ACT reports success as a bool, which the callers here turn into
        /// exceptions, and doREQ_SEL_DT returns a query's rows as a DataTable.
        /// </summary>
        private AccesBD m_oAccesBD;

        /// <summary>
        /// The processor receives the same access object, so its parameter lookups and the
        /// statements run directly here go through one AccesBD instance.
        /// </summary>
        public CMetier(AccesBD oAccesBD)
        {
            m_oAccesBD = oAccesBD;
            m_oTrtBD = new DatabaseProcessor(m_oAccesBD);
        }
        /// <summary>
        /// Doubles every single quote so a value can sit inside a quoted SQL literal, for example
        /// L'Est becomes L''Est; null stays null, which the callers then concatenate as an empty
        /// string.
        /// </summary>
        private static string EchapSql(string sVal)
        {
            return sVal == null ? null : sVal.Replace("'", "''");
        }
        /// <summary>
        /// Reads the config file in two forward-only passes. The first takes the nb, signature and
        /// version attributes of the config element, the last one winning if there are several. The
        /// second collects the text of each urlcfg element, prefixed with sPathApp. The array has
        /// nb slots, so fewer urlcfg elements leave trailing nulls, while more make the index
        /// overflow, which the catch turns into a null return like any XML error.
        /// </summary>
        public string[] InfoCfg(string sPathApp, out string sVersion, out string sSignature, string sPathFile)
        {
            int iNbCfg = 0;
            int i = 0;
            XmlTextReader reader;
            sSignature = "";
            sVersion = "";
            string[] retVal;
            reader = new XmlTextReader(sPathFile);
            // Without a resolver the reader does not fetch external DTDs or entities that the file
            // refers to.
            reader.XmlResolver = null;
            string sCFGSTC = "";
            // Both arguments are checked before any reading. These failures throw with a message,
            // while parse errors below return null instead.
            if (sPathApp == "" || sPathApp == null)
            {
                throw new NullReferenceException("TestCfg : pathApp vaut null : vous devez renseigner le chemin de l'appli dans la classe CMetier; Contactez le SAV");

            }
            if (!File.Exists(sPathFile))
            {
                throw new NullReferenceException("TestCfg : fichier " + sPathFile + " non existant");

            }
            try
            {
                while (reader.Read())
                {
                    if ((reader.Name == "config") && (reader.NodeType == XmlNodeType.Element))
                    {
                        // A missing nb attribute converts to 0 and gives an empty array; a
                        // non-numeric one throws and the catch returns null.
                        iNbCfg = Convert.ToInt32(reader.GetAttribute("nb"));
                        sSignature = reader.GetAttribute("signature");
                        sVersion = reader.GetAttribute("version");
                    }
                }
            }
            catch (Exception) { reader.Close(); return null; }
            // Closed and reopened because XmlTextReader cannot rewind, and the count from the
            // first pass is needed to size the array before the second pass fills it.
            reader.Close();
            retVal = new string[iNbCfg];
            reader = new XmlTextReader(sPathFile);
            reader.XmlResolver = null;
            try
            {
                while (reader.Read())
                {
                    if ((reader.Name == "urlcfg") && (reader.NodeType == XmlNodeType.Element))
                    {
                        // Moves to the child text node, whose trimmed value is appended to the
                        // path: for sPathApp C:\App\ and text " cfg\a.xml " the entry is
                        // C:\App\cfg\a.xml. An empty element yields the bare path.
                        reader.Read();

                        sCFGSTC = sPathApp + reader.Value.Trim();
                        retVal[i] = sCFGSTC;
                        i++;
                    }
                }
            }
            catch (Exception) { reader.Close(); return null; }
            reader.Close();
            return retVal;
        }
        /// <summary>
        /// Binds one table of an XML reference file to a control, or returns the table itself when
        /// obj is a DataTable. The type is compared by full name, so a subclass other than
        /// QUATEVIAComboBox falls into the default case and throws. With bConcat, a column named
        /// Val+Disp is added, for example "ValDisp" holding "01-Label", and it becomes the display
        /// member.
        /// </summary>
        public Object LoadRef(Object obj, string sChRef, string sNomTable, string DfltVwVal, string DfltVwDisp, string DfltVw, bool bConcat)
        {
            DataColumn dcConcat;
            FormatChecker utilFmt = new FormatChecker();
            DataTable dTable;

            // A null DataSet and an unknown table name are both reported with a
            // NullReferenceException carrying a message, never with a null return.
            DataSet dSet = utilFmt.ReadXmlToDataset(sChRef);
            if (dSet == null)
            {
                throw new NullReferenceException("LoadRef :Fichier xml non trouvé ");
            }
            dTable = dSet.Tables[sNomTable];
            if (dTable == null)
            {
                throw new NullReferenceException("LoadRef :Nom de table non trouvé ");
            }
            // The sort is set on DefaultView, which is what a control bound to the DataTable
            // displays, so the list shows rows in this order; "Val" orders by the code column.
            if (DfltVw != null)
                dTable.DefaultView.Sort = DfltVw;
            if (bConcat)
            {
                // Adding the column throws DuplicateNameException if the table already has a
                // column named Val+Disp.
                dcConcat = new DataColumn(DfltVwVal + DfltVwDisp, Type.GetType("System.String"));
                dTable.Columns.Add(dcConcat);
                foreach (DataRow row in dTable.Rows)
                {
                    // DBNull values render as empty strings, so a row with Val "01" and no Disp
                    // becomes "01-".
                    row[DfltVwVal + DfltVwDisp] = row[DfltVwVal].ToString() + "-" + row[DfltVwDisp].ToString();
                }
            }
            switch (obj.GetType().ToString())
            {
                case "System.Windows.Forms.ComboBox":
                    ComboBox combo = ((ComboBox)obj);
                    combo.DataSource = dTable;
                    // ValueMember and DisplayMember must name columns of dTable, since the control
                    // resolves them against the source that was just assigned.
                    combo.ValueMember = DfltVwVal;
                    if (bConcat)
                    {
                        combo.DisplayMember = DfltVwVal + DfltVwDisp;
                    }
                    else
                    {
                        combo.DisplayMember = DfltVwDisp;
                    }
                    if (combo == null)
                    {
                        throw new NullReferenceException("LoadRef :les paramètres d'appel non valides");
                    }
                    return combo;
                case "QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox":
                    QUATEVIAComboBox atoCombo = ((QUATEVIAComboBox)obj);
                    atoCombo.DataSource = dTable;
                    atoCombo.ValueMember = DfltVwVal;
                    if (bConcat)
                    {
                        atoCombo.DisplayMember = DfltVwVal + DfltVwDisp;
                    }
                    else
                    {
                        atoCombo.DisplayMember = DfltVwDisp;
                    }
                    if (atoCombo == null)
                    {
                        throw new NullReferenceException("LoadRef :les paramètres d'appel non valides");
                    }
                    return atoCombo;
                case "System.Windows.Forms.CheckedListBox":
                    CheckedListBox CListBox = ((CheckedListBox)obj);
                    // Setting DataSource to null first detaches the previous table before the new
                    // one and its member names are applied.
                    CListBox.DataSource = null;
                    CListBox.DataSource = dTable;
                    CListBox.ValueMember = DfltVwVal;
                    if (bConcat)
                    {
                        CListBox.DisplayMember = DfltVwVal + DfltVwDisp;
                    }
                    else
                    {
                        CListBox.DisplayMember = DfltVwDisp;
                    }
                    if (CListBox == null)
                    {
                        throw new NullReferenceException("LoadRef :les paramètres d'appel non valides");
                    }
                    return CListBox;
                // Here obj serves only to pick the case; the caller receives the prepared table,
                // with any sort on its DefaultView and any concatenated column.
                case "System.Data.DataTable":
                    return dTable;
                default:
                    throw new Exception("LoadRef :Le champ saisi n'est pas de type ComboBox ni de type CheckedListBox ");
            }
        }
        /// <summary>
        /// Uses the columns Val and Disp and sorts by Val; with bConcat the display column becomes
        /// ValDisp.
        /// </summary>
        public Object LoadRef(Object obj, string sChRef, string sNomTable, bool bConcat)
        {
            return LoadRef(obj, sChRef, sNomTable, "Val", "Disp", "Val", bConcat);
        }
        /// <summary>
        /// Same as the full form, without the concatenated column.
        /// </summary>
        public Object LoadRef(Object obj, string sChRef, string sNomTable, string DfltVwVal, string DfltVwDisp, string DfltVw)
        {
            return LoadRef(obj, sChRef, sNomTable, DfltVwVal, DfltVwDisp, DfltVw, false);
        }
        /// <summary>
        /// Chains through the six-argument form, so it binds Val and Disp with no concatenation and
        /// only the sort comes from the caller.
        /// </summary>
        public Object LoadRef(Object obj, string sChRef, string sNomTable, string DfltVw)
        {
            return LoadRef(obj, sChRef, sNomTable, "Val", "Disp", DfltVw);
        }
        /// <summary>
        /// Builds a four-line title, or five lines for period "0", from the application name,
        /// version, FINESS and the first two entries TrPeriodeToDate returns, printed as start and
        /// end of the period. Only an empty period or year is rejected here, not a null one.
        /// </summary>
        public string EcritTitre(string sNomApp, string Finess, string Periode, string Annee, string sVersion)
        {
            CFonctions Util = new CFonctions();
            string VarReturn = "";
            if (Finess == "" || Finess == null)
            {
                throw new NullReferenceException("EcritTitre : Finess vaut null : vous devez renseigner le finess dans la classe CMetier; Contactez le SAV");

            }
            if ((Periode == "") || (Annee == ""))
            {
                throw new NullReferenceException("EcritTitre ; une des valeurs de période ou d'annnée vaut null ; vérifiez les valeurs dans la BDD à la table FICSUP_PARAM ");

            }
            // TrPeriodeToDate receives the raw period and year with the format "sKH" and must
            // return at least two entries.
            string[] TPsem = Util.TrPeriodeToDate(Periode, Annee, "sKH");
            VarReturn = sNomApp + System.Environment.NewLine + "Vapp = " + sVersion + System.Environment.NewLine + "Numero de finessFINESS = " + Finess + System.Environment.NewLine + "Période ==> Du " + TPsem[0] + " au " + TPsem[1];
            // Period "0" adds a fifth line stating a summary over the last 12 weeks.
            if (Periode == "0") VarReturn += System.Environment.NewLine + "Bilan 12 dernières semaines";
            return VarReturn;
        }
        /// <summary>
        /// Returns one line such as "Finess : F; Mois : MAR Annee : A  Du d1 au d2 ;" for a month
        /// code, or the same text without the month part for period "0". A blank period or year
        /// throws before any formatting.
        /// </summary>
        public string AffParam(string sFiness, string sPeriode, string sAnnee)
        {
            FormatChecker utilFmt = new FormatChecker();
            CFonctions util = new CFonctions();
            string AffParamSTC = "";
            if ((sPeriode == null) || (sPeriode.Trim() == ""))
            {
                throw new Exception("AffParam ; une des valeurs de période ou d'années vaut null ; vérifiez les valeurs dans la BDD à la table FICSUP_PARAM");

            }
            if ((sAnnee == null) || (sAnnee.Trim() == ""))
            {
                throw new Exception("AffParam ; une des valeurs de période ou d'annnée vaut null ; vérifiez les valeurs dans la BDD à la table FICSUP_PARAM");

            }
            // The FINESS is not validated here; a null value prints as an empty field.
            AffParamSTC = AffParamSTC + "Finess : " + sFiness + ";";
            if (sPeriode != "" && sAnnee != "")
            {
                // The dates are computed before the switch, so TrPeriodeToDate is called with any
                // period code, including codes the switch then rejects.
                string[] TPsem = util.TrPeriodeToDate(sPeriode, sAnnee, "sKH");
                // The twelve month codes share one format; the list holds both JUI and JUL.
                switch (sPeriode)
                {
                    case "JAN":
                    case "FEV":
                    case "MAR":
                    case "AVR":
                    case "MAI":
                    case "JUI":
                    case "AOU":
                    case "SEP":
                    case "OCT":
                    case "NOV":
                    case "DEC":
                    case "JUL":
                        AffParamSTC = AffParamSTC + " Mois : " + sPeriode + " Annee : " + sAnnee + "  Du " + TPsem[0] + " au " + TPsem[1] + " ;";
                        break;
                    case "0":
                        AffParamSTC = AffParamSTC + " Annee : " + sAnnee + "  Du " + TPsem[0] + " au " + TPsem[1] + " ;";
                        break;
                    default:
                        // Any other code throws even though period and year were present.
                        throw new NullReferenceException("AffParam ; période inconnue");

                }
            }
            return AffParamSTC;
        }
        /// <summary>
        /// Builds one DataGridTableStyle for dt, attaches it to the grid and then sizes its
        /// columns. Headers are the column names unless a row of the reference file supplies a
        /// non-empty mapping, in which case they come from the names in the format reference.
        /// Columns listed in numcol are left out, and a column whose header equals sNomPrimaryKey
        /// gets width 0. Returns null when the grid or the table is null.
        /// </summary>
        public DataGrid AjoutDataGridTableStyle(string sPathApp, DataGrid dtGrid, string sNomRefFic, string sNomTableRefFic, string sNomRefFmt, string sNomTableRefFmt, DataTable dt, int[] numcol, int iIndexFic, int ipostype, int iPosNomRef, string sNomPrimaryKey, DataTable dtRefCCAM)
        {
            FormatChecker utilFmt = new FormatChecker();
            string[] ListColName = null;
            if (dtGrid == null)
                return (null);

            DataGridTableStyle tableStyle1 = new DataGridTableStyle();

            if (dt == null)
                return (null);

            //si fichier de reference spécifié
            string strMapping = "";
            // Stays -1 when no header matches, so the scaling loop then adjusts every column.
            int iColPrimaryKey = -1;
            int iNbColPrimaryKey = 0;

            // An empty reference file name keeps strMapping empty, so headers stay as column names
            // and the format reference below is only checked for existence.
            if (sNomRefFic != "")
            {
                DataTable dtable = utilFmt.ReadXmlToDatatable(sNomRefFic, sNomTableRefFic);
                if (dtable == null)
                {
                    throw new NullReferenceException("AjoutDataGridTableStyle : " + sNomRefFic);
                }
                // The mapping is the cell at row iIndexFic, column ipostype of the reference
                // table; indexes outside that table throw.
                if ((strMapping = dtable.Rows[iIndexFic][ipostype].ToString()) == null)
                {
                    throw new NullReferenceException("AjoutDataGridTableStyle : " + sNomRefFic);
                }
            }
            // "Aucun" in either name skips the format reference entirely.
            if (sNomRefFmt != "Aucun" && sNomTableRefFmt != "Aucun")
            {
                DataTable dtable_fmt;
                // When the caller passes a preloaded table and the format file is the application
                // path plus the CCAMRef application setting, that table is reused instead of
                // reading the XML again.
                if ((sNomRefFmt == sPathApp + System.Configuration.ConfigurationManager.AppSettings["CCAMRef"]) && dtRefCCAM != null)
                    dtable_fmt = dtRefCCAM;
                else
                    dtable_fmt = utilFmt.ReadXmlToDatatable(sNomRefFmt, sNomTableRefFmt);
                if (dtable_fmt == null)
                {
                    throw new NullReferenceException("AjoutDataGridTableStyle : " + sNomRefFmt);
                }
                if (strMapping != "")
                {
                    // Names come from column iPosNomRef of the format reference and feed the
                    // headers below, indexed by column position.
                    ListColName = m_oTrtBD.RecupListNomChamps(dtable_fmt, iPosNomRef);
                }
            }
            // The style's MappingName must equal dt.TableName for the grid to apply it to that
            // table, and AutoSizeCol later looks the style up by the same name.
            tableStyle1.MappingName = dt.TableName;
            int icol = 0;
            int inbs = 0;
            // numcol[0] == -1 means show every column, so numcol needs at least one entry. In this
            // branch ListColName is read at the column's own index.
            if (numcol[0] == -1)
            {
                inbs = dt.Columns.Count;
                foreach (DataColumn dc in dt.Columns)
                {
                    DataGridTextBoxColumn ColStyle = new DataGridTextBoxColumn();
                    ColStyle.MappingName = dt.Columns[icol].ColumnName;
                    // Column 0 keeps its own name; other headers come from ListColName once a
                    // mapping exists.
                    if (strMapping == "" || icol == 0)
                        ColStyle.HeaderText = dt.Columns[icol].ColumnName;
                    else
                        ColStyle.HeaderText = ListColName[icol];
                    tableStyle1.GridColumnStyles.Add(ColStyle);
                    icol++;
                }
            }
            else
            {
                // numcol is expected to hold distinct ordinals of dt, because inbs must equal the
                // number of styles actually added for the sizing loops. Example: five columns and
                // numcol {0, 3} add ordinals 1, 2 and 4, so inbs is 3.
                inbs = dt.Columns.Count - numcol.Length;
                foreach (DataColumn dc in dt.Columns)
                {
                    //manage col to not to show    
                    for (icol = 0; icol < numcol.Length; icol++)
                    {
                        if (dc.Ordinal == numcol[icol])
                            break;
                    }
                    // The inner loop leaves icol equal to numcol.Length only when no entry matched
                    // the ordinal, so only unlisted columns get a style.
                    if (icol >= numcol.Length)
                    {
                        DataGridTextBoxColumn ColStyle = new DataGridTextBoxColumn();
                        ColStyle.MappingName = dt.Columns[dc.Ordinal].ColumnName;
                        // In this branch the header name is read at ordinal - 1, one position
                        // lower than in the show-all branch.
                        if (strMapping == "" || dc.Ordinal == 0)
                            ColStyle.HeaderText = dt.Columns[dc.Ordinal].ColumnName;
                        else
                            ColStyle.HeaderText = ListColName[dc.Ordinal - 1];
                        tableStyle1.GridColumnStyles.Add(ColStyle);
                    }
                }
            }
            //passing full column set to dataGrid before getting dimensions of all cols
            dtGrid.TableStyles.Clear();
            // The style must be attached before sizing, because AutoSizeCol reads cell text
            // through the grid and sets widths on the style it finds by table name.
            dtGrid.TableStyles.Add(tableStyle1);
            //-----------now adjusting column width to fit-------------------

            float fSumListCol = 0;
            // First pass: key columns are hidden with width 0 and remembered, every other column
            // is measured. The nbcol passed is inbs minus the keys seen so far, at least 1 here
            // since the current column is not a key.
            for (int i = 0; i < inbs; i++)
            {
                if (tableStyle1.GridColumnStyles[i].HeaderText == sNomPrimaryKey)
                {
                    tableStyle1.GridColumnStyles[i].Width = 0;
                    // Only the last matching index is kept, which is enough because scaling a zero
                    // width leaves it zero.
                    iColPrimaryKey = i;
                    iNbColPrimaryKey++;
                }
                else
                {
                    dtGrid = AutoSizeCol(i, dtGrid, dt.TableName, inbs - iNbColPrimaryKey);
                    // When dt has no rows AutoSizeCol leaves the width unchanged, so the style's
                    // current width enters the sum.
                    fSumListCol += tableStyle1.GridColumnStyles[i].Width;
                }
            }
            float fRatioAutor = 0;
            // Scales the visible widths to fill the grid: a 600-pixel grid with measured widths
            // 100 and 200 gives a ratio of 2 and final widths 200 and 400. A grid of width 0 keeps
            // the ratio at 0, and every width becomes 0.
            if (dtGrid.Width > 0)
                fRatioAutor = dtGrid.Width / fSumListCol;
            for (int i = 0; i < inbs; i++)
            {
                if (i != iColPrimaryKey)
                    tableStyle1.GridColumnStyles[i].Width = (int)(tableStyle1.GridColumnStyles[i].Width * fRatioAutor);
            }
            return (dtGrid);
        }
        /// <summary>
        /// Short form with no reference file and no key column: the -1 indexes and empty names keep
        /// strMapping empty, and a null key name matches no header. Returns the grid it was given,
        /// which the inner call styles in place.
        /// </summary>
        public DataGrid AjoutDataGridTableStyle(string sPathApp, DataGrid dtGrid, string sNomRefFmt, string sNomTableRefFmt, DataTable dt, int[] numcol)
        {
            AjoutDataGridTableStyle(sPathApp, dtGrid, "", "", sNomRefFmt, sNomTableRefFmt, dt, numcol, -1, -1, -1, null, null);
            return dtGrid;
        }
        /// <summary>
        /// Same as the previous form, but lets a preloaded reference table be reused when the
        /// format file matches the CCAMRef setting.
        /// </summary>
        public DataGrid AjoutDataGridTableStyle(string sPathApp, DataGrid dtGrid, string sNomRefFmt, string sNomTableRefFmt, DataTable dt, int[] numcol, DataTable dtRefCCAM)
        {
            AjoutDataGridTableStyle(sPathApp, dtGrid, "", "", sNomRefFmt, sNomTableRefFmt, dt, numcol, -1, -1, -1, null, dtRefCCAM);
            return dtGrid;
        }
        /// <summary>
        /// Sets column col's width to the widest rendered cell text plus 8 pixels; a widest cell of
        /// 92.6 gives 100. The grid's DataSource must be a DataTable and its TableStyles must hold
        /// a style named nomtable; with no rows the width is left as it is.
        /// </summary>
        public DataGrid AutoSizeCol(int col, DataGrid dataGrid1, string nomtable, int nbcol)
        {
            float egalsize;
            egalsize = dataGrid1.Width / nbcol;
            int iNbLignes = ((DataTable)dataGrid1.DataSource).Rows.Count;
            if (iNbLignes < 1)
            {

                return dataGrid1;

            }

            Graphics Grap;
            // The Graphics object comes from the grid's window handle, so text is measured for the
            // grid's own device with its font; it is disposed once the loop ends.
            Grap = Graphics.FromHwnd(dataGrid1.Handle);
            StringFormat Str = new StringFormat(StringFormat.GenericTypographic);
            SizeF sizeItem = new SizeF(0, 0);
            for (int j = 0; j < iNbLignes; j++)
            {
                // Each cell is measured with the typographic format and a 500-pixel layout width,
                // so longer text wraps instead of widening the measure beyond that width.
                SizeF sizeCell = Grap.MeasureString(dataGrid1[j, col].ToString(), dataGrid1.Font, 500, Str);
                if (sizeCell.Width > sizeItem.Width)
                    sizeItem = sizeCell;
            }
            Grap.Dispose();
            // Looked up by nomtable, so the style's MappingName must equal that name.
            dataGrid1.TableStyles[nomtable].GridColumnStyles[col].Width = (int)sizeItem.Width + 8;
            return dataGrid1;
        }
        // méthode handle behaviour of inline TB : from value fill in TB1 (only integer part) complete part after decimal sign
        // rule : if B2 empty - set 0 after anyway
        public void RemplApVirg(TextBox BoiteTexte1, TextBox BoiteTexte2)
        {
            if ((BoiteTexte1.Text.Trim() != "") && (BoiteTexte2.Text.Trim() == ""))
                BoiteTexte2.Text = "0";
        }
        /// <summary>
        /// Splits a digit string into the parts before and after the decimal point by counting
        /// inbChApresVirg characters from the right. "12345" with 2 gives "123" and "45"; "5" with
        /// 2 and '0' gives "0" and "05"; a string exactly 2 long gives "0" and itself. sVal must
        /// not be null.
        /// </summary>
        public void GestionChiffresApresVirgule(string sVal, out string sValAvVirgule, out string sValApVirgule, int inbChApresVirg, char cValDefaut)
        {
            // si après éclatement sVal est inf à la taille de l'info virgule
            // c'est que des éléments manque avant la virgule
            if (sVal.Length <= inbChApresVirg)
            {
                sValAvVirgule = "0";
                sValApVirgule = sVal.PadLeft(inbChApresVirg, cValDefaut);
            }
            else
            {
                sValAvVirgule = sVal.Substring(0, sVal.Length - inbChApresVirg);
                sValApVirgule = sVal.Substring(sVal.Length - inbChApresVirg, inbChApresVirg);
            }
        }
        /// <summary>
        /// Checks the fractional box of an amount. When given, the first box can first set the
        /// fraction to "0"; an empty fraction is accepted, and any other non-integer text is
        /// cleared with a message. BoiteTexte2 must not be null.
        /// </summary>
        public void VerifDecimale(TextBox BoiteTexte1, TextBox BoiteTexte2)
        {
            CFonctions util = new CFonctions();
            if (BoiteTexte1 != null)
            {
                RemplApVirg(BoiteTexte1, BoiteTexte2);
            }
            // Runs after RemplApVirg, so a blank fraction next to a filled integer part is already
            // "0" and passes.
            if (!util.IsInteger(BoiteTexte2.Text))
            {
                if (BoiteTexte2.Text == "")
                    return;
                // The text is cleared before the message, so the box is empty when focus returns
                // to it.
                BoiteTexte2.Text = "";
                MessageBox.Show("Vous avez saisi un caractère non numérique (il doit y avoir 2 chiffres après la virgule pour les montants)");
            }
        }
        /// <summary>
        /// Builds the count block shared by the filtering methods: 10, 8 and 2 give "Enr lus : 10",
        /// "Enr OK : 8" and "Enr KO : 2" between blank lines. When KO is non-zero a heading
        /// follows, and the callers append their per-record errors right after it.
        /// </summary>
        public string EcritResultLog(int iNbLu, int iNbOK, int iNbKO)
        {
            string retVal = "";
            retVal += System.Environment.NewLine;
            retVal += "Enr lus : " + iNbLu + System.Environment.NewLine;
            retVal += "Enr OK : " + iNbOK + System.Environment.NewLine;
            retVal += "Enr KO : " + iNbKO + System.Environment.NewLine;
            retVal += System.Environment.NewLine;
            if (iNbKO > 0)
            {
                retVal += "Les enregistrements KO correspondent aux anomalies suivantes :" + System.Environment.NewLine;
                retVal += "Fin de fichier atteinte." + System.Environment.NewLine;
            }
            return (retVal);
        }
        /// <summary>
        /// Same counts without the leading blank line; the final KO line has no newline, so
        /// appended text continues on that line.
        /// </summary>
        public string EcritExportResultLog(int iNbLu, int iNbOK, int iNbKO)
        {
            string retVal = "";
            retVal += "Enr lus : " + iNbLu + System.Environment.NewLine;
            retVal += "Enr OK : " + iNbOK + System.Environment.NewLine;
            retVal += "Enr KO : " + iNbKO + System.Environment.NewLine;
            retVal += System.Environment.NewLine;

            if (iNbKO > 0)
            {
                retVal += "Les enregistrements KO correspondent aux anomalies suivantes :" + System.Environment.NewLine;
                retVal += "Fin de fichier atteinte.";
            }
            return (retVal);
        }
        /// <summary>
        /// Returns the title followed by a fixed dashed underline, each ending in a newline.
        /// </summary>
        public string EcritTitreLog(string sTitre)
        {
            string retVal = "";
            retVal += sTitre + System.Environment.NewLine;
            retVal += "-------------------------------------------------" + System.Environment.NewLine;
            return (retVal);
        }
        /// <summary>
        /// Opens the file for append or overwrite, optionally writes the cartouche, which reads
        /// parameters from the database and needs sPathApp, then a timestamp and the message as one
        /// line. The writer is closed in finally, which also flushes the text.
        /// </summary>
        public void EcritFichierLog(string sPathApp, string sNomProduit, string fichier, bool AffCart, bool AffDate, bool Append, string Message)
        {
            // Ecrit un message dans le fichier spec.
            // l'instruction WriteLine rajoute un retour chariot a la fin
            StreamWriter strWriter = null;
            try
            {
                FileInfo fichierchk = new FileInfo(fichier);
                FileStream fs;
                // FileMode.Append creates a missing file and writes at its end; FileMode.Create
                // truncates any existing file.
                if (Append)
                    fs = new FileStream(fichier, FileMode.Append);
                else
                    fs = new FileStream(fichier, FileMode.Create);

                // Encoding.Default matches the encoding the filter methods use for their input and
                // output files.
                strWriter = new StreamWriter(fs, System.Text.Encoding.Default);
                if (AffCart)
                {
                    // The table label is always FICSUP_PARAM here, and sNomProduit becomes the
                    // product line.
                    this.Cartouche(sPathApp, strWriter, "FICSUP_PARAM", sNomProduit);
                }
                // The date is DateTime.Now in the current culture's default format.
                if (AffDate) strWriter.WriteLine("Date : " + DateTime.Now);
                strWriter.WriteLine(Message);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (strWriter != null) strWriter.Close();
            }
        }
        /// <summary>
        /// Each call opens, writes and closes the log, so a report written through many calls keeps
        /// its lines in call order and leaves nothing open between them. No cartouche is written,
        /// so the null path and product go unused.
        /// </summary>
        public void EcritFichierLog(string fichier, bool AffDate, bool Append, string Message)
        {
            EcritFichierLog(null, null, fichier, false, AffDate, Append, Message);
        }
        /// <summary>
        /// Writes a banner with the FINESS, the period dates and the current time into an open
        /// writer; the three values are read from the parameter table through the processor. The
        /// writer belongs to the caller and stays open.
        /// </summary>
        public void Cartouche(string sPathApp, StreamWriter fs, string sNomTable, string sProduit)
        {
            try
            {
                CFonctions Util = new CFonctions();
                // The keys sFINESS, sPeriod and sAnnee are the same parameters GroupTable and
                // CompPeriodeParamVsFic read.
                string sFiness = m_oTrtBD.RechBDDParamByNom(sPathApp, "sFINESS");
                string sPeriod = m_oTrtBD.RechBDDParamByNom(sPathApp, "sPeriod");
                string sAnnee = m_oTrtBD.RechBDDParamByNom(sPathApp, "sAnnee");
                // The first two entries of the result are printed as the start and end of the
                // analysed period.
                string[] TPsem = Util.TrPeriodeToDate(sPeriod, sAnnee, "sKH");
                fs.WriteLine("");
                fs.WriteLine("**********************************************************");
                fs.WriteLine("*                                                        *");
                fs.WriteLine("Produit : " + sProduit);
                fs.WriteLine("");
                fs.WriteLine("Finess : " + sFiness);
                fs.WriteLine("Analyse des FICSUP Période : " + TPsem[0] + " Au " + TPsem[1]);
                fs.WriteLine("le " + DateTime.Now.ToString());
                fs.WriteLine("*                                                        *");
                fs.WriteLine("**********************************************************");
                fs.WriteLine("*                                                        *");
                fs.WriteLine("*                                                        *");
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Creates or overwrites Nomfichier and writes the banner from the given values without
        /// touching the database. The writer is closed in finally, so the file is complete when the
        /// method returns. The period line shows the raw period code next to its two dates.
        /// </summary>
        public void Cartouche(string Nomfichier, string sProduit, string sFiness, string sPeriode, string sAnnee)
        {
            StreamWriter fss = null;
            try
            {
                CFonctions Util = new CFonctions();
                // FileMode.Create truncates an existing file, so any earlier content is lost.
                FileStream fs = new FileStream(Nomfichier, FileMode.Create);
                fss = new StreamWriter(fs, System.Text.Encoding.Default);
                string[] TPsem = Util.TrPeriodeToDate(sPeriode, sAnnee, "sKH");

                fss.WriteLine("");
                fss.WriteLine("-------------------------------------------------");
                fss.WriteLine("*                                                        *");
                fss.WriteLine("Produit : " + sProduit);
                fss.WriteLine("");
                fss.WriteLine("Finess : " + sFiness);
                fss.WriteLine("Période : " + sPeriode + " Du " + TPsem[0] + " Au " + TPsem[1] + " ;");
                fss.WriteLine("le " + DateTime.Now.ToString());
                fss.WriteLine("*                                                        *");
                fss.WriteLine("-------------------------------------------------");
                fss.WriteLine("*                                                        *");
                fss.WriteLine("*                                                        *");

            }
            catch
            {
                throw;
            }
            finally
            {
                if (fss != null) fss.Close();
            }

        }
        /// <summary>
        /// Same banner as the file-based Cartouche with the given values, except that the period
        /// line is labelled as the chaining limit range.
        /// </summary>
        public void CartoucheTest(string Nomfichier, string sProduit, string sFiness, string sPeriode, string sAnnee)
        {
            StreamWriter fss = null;
            try
            {
                CFonctions Util = new CFonctions();
                FileStream fs = new FileStream(Nomfichier, FileMode.Create);
                fss = new StreamWriter(fs, System.Text.Encoding.Default);
                string[] TPsem = Util.TrPeriodeToDate(sPeriode, sAnnee, "sKH");

                fss.WriteLine("");
                fss.WriteLine("-------------------------------------------------");
                fss.WriteLine("*                                                        *");
                fss.WriteLine("Produit : " + sProduit);
                fss.WriteLine("");
                fss.WriteLine("Finess : " + sFiness);
                fss.WriteLine("Date Limite de Chainage : " + TPsem[0] + " Au " + TPsem[1] + " ;");
                fss.WriteLine("le " + DateTime.Now.ToString());
                fss.WriteLine("*                                                        *");
                fss.WriteLine("-------------------------------------------------");
                fss.WriteLine("*                                                        *");
                fss.WriteLine("*                                                        *");

            }
            catch
            {
                throw;
            }
            finally
            {
                if (fss != null) fss.Close();
            }

        }
        /// <summary>
        /// Appends an anomaly report for sNomTable to the log, one EcritFichierLog call per line.
        /// The two if statements are independent: FICSUP_RESROS gets its own lines and then, not
        /// being FICSUP_RESREN, the generic lines too. Each row of dt prints its iPkNum and
        /// iPosFlagAnomalie columns; GroupTable passes the key position lim and the reference row
        /// count.
        /// </summary>
        private void EcritFichierLogResRes(string fichier, string sNomTable, DataTable dt, int iPkNum, int iPosFlagAnomalie)
        {
            // Append mode is used throughout, so the report follows whatever the log already
            // holds.
            EcritFichierLog(fichier, false, true, "=================================================");
            EcritFichierLog(fichier, false, true, "Fichier modifié : " + sNomTable + " ");
            EcritFichierLog(fichier, false, true, "=================================================");
            EcritFichierLog(fichier, false, true, "");
            EcritFichierLog(fichier, false, true, "++++++++" + sNomTable + "++++++++");
            EcritFichierLog(fichier, false, true, "");
            EcritFichierLog(fichier, false, true, "Rapport d'anomalies :");
            if (sNomTable == "FICSUP_RESROS")
            {
                EcritFichierLog(fichier, false, true, "Champ : Des enregistrements SEQROS n'ont pas de RESROS correspondants :");
                EcritFichierLog(fichier, false, true, "Ces enregistrements ont été remplacés par ceux de la FICHSUP.");
                EcritFichierLog(fichier, false, true, "Vérifiez les enregistrements ci-dessous.");
                EcritFichierLog(fichier, false, true, "");
                EcritFichierLog(fichier, false, true, "Liste des enregistrements SEQROS concernés :");
            }
            if (sNomTable == "FICSUP_RESREN")
            {
                EcritFichierLog(fichier, false, true, "Champ : Des enregistrements SEQREN n'ont pas de RESREN correspondants :");
                EcritFichierLog(fichier, false, true, "Vérifiez les enregistrements ci-dessous.");
                EcritFichierLog(fichier, false, true, "");
            }
            else
            {
                EcritFichierLog(fichier, false, true, "Champ : Des enregistrements n'ont pas de correspondants :");
                EcritFichierLog(fichier, false, true, "");
            }
            EcritFichierLog(fichier, false, true, "ID NUM,   						Flag anomalie");
            for (int i = 0; i < dt.Rows.Count; i++)
                EcritFichierLog(fichier, false, true, "nb," + dt.Rows[i][iPkNum] + ",						" + dt.Rows[i][iPosFlagAnomalie]);
            EcritFichierLog(fichier, false, true, "");
        }
        /// <summary>
        /// Joins the names with ';' and stores them under the STC or CFG list parameter. {"a","b"}
        /// is stored as "a;b"; an empty first entry adds no separator, so {"", "b"} becomes "b"; an
        /// empty array stores "".
        /// </summary>
        public void SauvListFicCfg(string sPathApp, string[] sList, bool bSTC)
        {
            string strList = "";
            foreach (string sCfg in sList)
            {
                if (strList != "") strList += ";";
                strList += sCfg;
            }
            string col;
            // EffaceListFicCfg picks the parameter by the same rule, so both methods address the
            // same list.
            if (bSTC) col = "Config_list_fic_stc";
            else col = "Config_list_fic_cfg";
            m_oTrtBD.CopieDataToBDD(sPathApp, col, strList);

        }
        /// <summary>
        /// Stores the signature under the SignSTC parameter through the same write path as the
        /// lists.
        /// </summary>
        public void SauvInfoSTC(string sPathApp, string sSignSTC)
        {
            m_oTrtBD.CopieDataToBDD(sPathApp, "SignSTC", sSignSTC);
        }

        /// <summary>
        /// Clears the chosen list by storing an empty string rather than removing the parameter.
        /// </summary>
        public void EffaceListFicCfg(string sPathApp, bool bSTC)
        {
            string col;
            if (bSTC) col = "Config_list_fic_stc";
            else col = "Config_list_fic_cfg";
            m_oTrtBD.CopieDataToBDD(sPathApp, col, "");
        }

        /// <summary>
        /// Interactive grouping of staging table sNomTableSrc into sNomTableDest. Column names and
        /// sizes come from the XML reference sNomRef; lim is the key column's index, and posdepart
        /// is passed on to the processor's statement builders. FICSUP_RESRET takes a short path
        /// that copies only when T1 holds keys absent from T2. Other tables go through ReqRegrpt, a
        /// check of T1 against the destination with a Yes/No/Cancel question, size statements and
        /// the copy, and a message box reports the counts.
        /// </summary>
        public void GroupTable(string sPathApp, string sNomTableSrc, string sNomTableDest, string sNomTableRef, string sNomRef, string sNomLog, int iPosNomRef, int iPosTaillRef, int posdepart, int lim)
        {
            // feed sNomTableDest from table sNomTableSrc found in the same BD
            try
            {
                FormatChecker Util = new FormatChecker();
                CFonctions UtilFonct = new CFonctions();
                DataTable dTableResult;
                string strFiness = "sFINESS";
                string strPeriode = "sPeriod";
                string strAnnee = "sAnnee";
                // Escaped because these values are placed inside quoted literals in the UPDATE and
                // INSERT built after the user's answer.
                string sFiness = EchapSql(m_oTrtBD.RechBDDParamByNom(sPathApp, strFiness));
                string sPeriode = EchapSql(m_oTrtBD.RechBDDParamByNom(sPathApp, strPeriode));
                string sAnnee = EchapSql(m_oTrtBD.RechBDDParamByNom(sPathApp, strAnnee));
                // check Tsrc /Tdest existing 
                string sqlSel1 = "Select * From " + sNomTableSrc;
                // The source is read for its column count, which bounds the size loop and is
                // passed to the copy statement.
                DataTable dtSrc = m_oAccesBD.doREQ_SEL_DT(sqlSel1, sNomTableSrc);
                if (dtSrc == null) { throw new NullReferenceException("GroupTable : la table source n'a pas été trouvée "); }
                DataTable dtRef = Util.ReadXmlToDatatable(sNomRef, sNomTableRef);
                if (dtRef == null) { throw new NullReferenceException("GroupTable : n'a pas été trouvé, table " + sNomTableRef); }
                // limref, the number of reference rows, goes to ReqRegrpt and is also the flag
                // column index used in the duplicate report.
                int limref = dtRef.Rows.Count;
                // ColNames only those in the RefTable.
                //      in any case colNames will have the right number of names and in the right order
                string[] ListColName = m_oTrtBD.RecupListNomChamps(dtRef, iPosNomRef);
                // ListColName and ListTaille are indexed in step with the source columns. Later
                // code reads them at lim-1, lim and up to dtSrc.Columns.Count-1, so the reference
                // must have at least that many entries.
                int[] ListTaille = m_oTrtBD.RecupListTailleChamps(dtRef, iPosTaillRef);

                // The transaction is started with a plain statement on the same access object
                // before any change.
                m_oAccesBD.doREQ_ACT("begin transaction");
                if (sNomTableDest == "FICSUP_RESRET")
                {
                    // Run through doREQ_ACT, so only its success is checked and its rows are not
                    // read.
                    sqlSel1 = "SELECT distinct * FROM " + sNomTableSrc;
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    // Picks T1 rows whose key matches no T2 key, rows with a null key counting as
                    // unmatched, but only when T2 holds no null key at all; if it holds one,
                    // nothing is selected.
                    sqlSel1 = "Select * FROM T1 where  not exists ( Select * FROM T2 where (T1." + ListColName[lim] + " = T2." + ListColName[lim]
                    + ")and T1." + ListColName[lim] + " is not null) "
                    + "and not exists (Select * FROM T2 where T2." + ListColName[lim] + " is null) ";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    // In this interactive branch the copy runs only when such rows exist; with
                    // none, nothing reaches the destination.
                    if (dTableResult.Rows.Count > 0)
                    {
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "++++++++" + sNomTableDest + "++++++++");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "Rapport d'anomalies :");
                        EcritFichierLog(sNomLog, false, true, "Champ : Pas de correspondance avec T1 ");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "List des valeurs totales de champ non retrouvées : ");
                        for (int i = 0; i < dTableResult.Rows.Count; i++)
                            EcritFichierLog(sNomLog, false, true, "nb," + dTableResult.Rows[i][0] + ",						" + dTableResult.Rows[i][1]);

                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                }
                else
                {
                    // group creation/update for FICSUP_RESxxx tables depending on RefTable used
                    sqlSel1 = m_oTrtBD.ReqRegrpt(ListColName, limref, sNomTableSrc, posdepart, lim);
                    // T1 is read right after this statement, and the rest of the branch works on
                    // what it holds.
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");

                    sqlSel1 = "Select * From T1";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");

                    // An empty T1 logs "Aucun enregistrement inséré", tells the user and returns
                    // before any destination change.
                    if (dTableResult.Rows.Count == 0)
                    {
                        string strTitre = EcritTitreLog("Fichier modifié : " + sNomTableDest + " ");
                        EcritFichierLog(sNomLog, false, true, strTitre + Environment.NewLine + "Aucun enregistrement inséré");
                        MessageBox.Show("Aucun regroupement dans Table : " + sNomTableDest + " !");
                        return;
                    }
                    //-------------------------------------------------
                    sqlSel1 = "Select * From T1 ";
                    // This T1 snapshot is kept for the duplicate report written after a Yes
                    // answer.
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    string[] arrayCondi = { "FICSUP_RESRET", "FICSUP_RESRSA" };
                    // Rows of T1 are matched with the destination on year, period, FINESS and the
                    // key column, plus lim-1 for the tables in arrayCondi. Any row found means a
                    // key already in the destination and leads to the question.
                    sqlSel1 = "Select T1.* FROM T1 Inner Join " + sNomTableDest + " ON T1." + strAnnee + "=" + sNomTableDest + "." + strAnnee
                        + " And T1." + strPeriode + "=" + sNomTableDest + "." + strPeriode
                        + " And T1." + strFiness + " = " + sNomTableDest + "." + strFiness
                        + " And T1." + ListColName[lim] + " = " + sNomTableDest + "." + ListColName[lim];
                    if (UtilFonct.bCompListe(sNomTableDest, arrayCondi))
                    {
                        sqlSel1 = sqlSel1 + " And T1." + ListColName[lim - 1] + " = " + sNomTableDest + "." + ListColName[lim - 1];
                    }

                    DataTable dt = m_oAccesBD.doREQ_SEL_DT(sqlSel1, sNomTableDest);
                    // nbenr, the number of T1 rows whose key is already in the destination,
                    // appears in the final report.
                    int nbenr = dt.Rows.Count;
                    string strNbDifEnr = "";
                    string strApend = "";
                    int nbinit, nbfin;
                    // SEULEMENT dans le cas ou on a insere des valeurs dont la clé est déjà table de destination
                    if (dt.Rows.Count > 0)
                    {
                        // Yes overwrites FLAGANO, No records the duplicate keys in T2, and Cancel
                        // or closing the box throws; the question only appears when a key already
                        // exists.
                        System.Windows.Forms.DialogResult dres = MessageBox.Show("La table " + sNomTableDest + " contient des enregistrements."
                            + System.Environment.NewLine + System.Environment.NewLine
                        + "Si les doublons proviennent d'un changement de périodes et que les informations présentes dans la table sont différentes "
                            + "désirez-vous modifier ces informations avec les informations de cette FICHSUP ?"
                            + System.Environment.NewLine + System.Environment.NewLine
                        + "Attention cette action peut écraser des infos déjà présentes!"
                            + System.Environment.NewLine + System.Environment.NewLine
                            + "Oui : Ecraser les informations déjà présentes avec la FICHSUP - Non : Insérer les nouvelles informations",
                            "Problème sur " + sNomTableDest + " ",
                            System.Windows.Forms.MessageBoxButtons.YesNoCancel,
                            System.Windows.Forms.MessageBoxIcon.Exclamation);

                        // Yes copies FLAGANO from T1 into the destination rows of the FINESS,
                        // period and year from the settings whose keys are in T1.
                        if (dres == DialogResult.Yes)
                        {
                            strApend = "Ecras";
                            // Only FLAGANO changes; the other destination columns keep their
                            // values, and rows match on the key column in the WHERE clause.
                            sqlSel1 = "Update " + sNomTableDest + ", T1 set " + sNomTableDest + ".FLAGANO = T1.FLAGANO where "
                                + sNomTableDest + "." + strFiness + "='" + sFiness + "' and "
                                + sNomTableDest + "." + strPeriode + "='" + sPeriode + "' and "
                                + sNomTableDest + "." + strAnnee + "='" + sAnnee + "' and T1."
                                + ListColName[lim] + " = " + sNomTableDest + "." + ListColName[lim];
                            if (UtilFonct.bCompListe(sNomTableDest, arrayCondi))
                            {
                                sqlSel1 = sqlSel1 + " And T1." + ListColName[lim - 1] + " = " + sNomTableDest + "." + ListColName[lim - 1];
                            }

                            // A failed update throws before the duplicate report is written.
                            if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");

                            //créer rapport de doublons
                            if (dTableResult.Rows.Count > 0)
                            {
                                // Rows print the key column lim and the flag column at index
                                // limref.
                                EcritFichierLogResRes(sNomLog, sNomTableDest, dTableResult, lim, limref);
                            }
                        }
                        else if (dres == DialogResult.No)
                        {
                            strApend = "Insert";
                            strNbDifEnr = "Seulement les enregistrements en infos différentes confirmées par l'utilisateur";
                            // The key column is selected twice, so T2 receives each duplicate key
                            // as a pair of equal values.
                            sqlSel1 = "Insert into T2 select distinct T1." + ListColName[lim] + ", T1." + ListColName[lim]
                            + " from T1 Inner Join " + sNomTableDest + " ON T1." + strFiness + "='" + sFiness + "' and T1."
                            + strPeriode + "='" + sPeriode + "' and T1." + strAnnee + "='" + sAnnee + "' and T1."
                            + ListColName[lim] + " = " + sNomTableDest + "." + ListColName[lim];
                            if (UtilFonct.bCompListe(sNomTableDest, arrayCondi))
                            {
                                sqlSel1 = sqlSel1 + " And T1." + ListColName[lim - 1] + " = " + sNomTableDest + "." + ListColName[lim - 1];
                            }
                            sqlSel1 = sqlSel1 + " ;";

                            if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        else
                        {
                            // Any other answer, including closing the box, ends with an exception
                            // after the grouping statement has already run.
                            throw new Exception("ATTENTION : ressource en cours de verrouillage : réessayer plus tard ...");
                        }
                    }
                    // cas ou la colonne de clé Ch(lim) n'a pas la même taille pour les 2 fichiers
                    // on recale la taille au plus petit => c'est la taille du ref.
                    int j = lim + 1;
                    // Each named column from lim + 1 to the last source column gets the statement
                    // ReqVerifValMax builds from its reference size; unnamed columns are skipped,
                    // and ListTaille must cover the same indexes.
                    while (j < dtSrc.Columns.Count)
                    {
                        if (ListColName[j] != "")
                        {
                            sqlSel1 = m_oTrtBD.ReqVerifValMax(ListColName[j], ListTaille[j]);
                            if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        j++;
                    }
                    // The copy runs only after every size statement has succeeded, since any
                    // failure throws first.
                    sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    sqlSel1 = "Select * From " + sNomTableSrc;
                    // nbinit counts the source rows and nbfin the T1 rows at the end, for the
                    // report.
                    nbinit = m_oAccesBD.doREQ_SEL_DT(sqlSel1, sNomTableSrc).Rows.Count;
                    sqlSel1 = "Select * From T1";
                    nbfin = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1").Rows.Count;
                    //------------------------------------------------------------
                    string strRapportImp = nbenr + " valeurs déjà présentes en base. Ecrasement : " + strApend + ". Lignes lues : ";
                    strRapportImp = strRapportImp + nbinit + ". Lignes importées : " + nbfin + "\n" + strNbDifEnr + ".";
                    MessageBox.Show(strRapportImp, "Import de données dans " + sNomTableDest + " ");
                }
            }
            catch
            {
                throw;
            }
        }

        // non interactive version
        public void GroupTable(string sPathApp, string sNomTableSrc, string sNomTableDest, string sNomTableRef, string sNomRef, string sNomLog, int iPosNomRef, int iPosTaillRef, int posdepart, int lim, string sFiness, string sPeriode, string sAnnee, string sTypeImport, string sTypePeriode)
        {
            // feed sNomTableDest from table sNomTableSrc found in the same BD
            try
            {
                // Non-interactive grouping: FINESS, period and year come from the caller instead
                // of the parameter table, and sTypeImport sets how existing destination rows are
                // cleared. In the FICSUP_RESRET, FICSUP_RESR0S, FICSUP_RESRD and FICSUP_BILTL
                // branches, "Concat" keeps them, "Append" deletes keyed rows whose lim-1 column is
                // 'K', and any other value deletes keyed rows with a non-empty lim-1 column. Every
                // other destination goes through the grouping and duplicate path at the end.
                FormatChecker Util = new FormatChecker();
                CFonctions UtilFonct = new CFonctions();
                DataTable dTableResult;
                string strFiness = "sFINESS";
                string strPeriode = "sPeriod";
                string strAnnee = "sAnnee";
                string[] arrayTPS = UtilFonct.TrPeriodeToDate(sPeriode, sAnnee, null);
                // Escaped after the date call, since from here on these values only appear inside
                // quoted SQL literals.
                sFiness = EchapSql(sFiness);
                sPeriode = EchapSql(sPeriode);
                sAnnee = EchapSql(sAnnee);

                // check Tsrc /Tdest existing 
                string sqlSel1 = "Select * From " + sNomTableSrc;
                DataTable dtSrc = m_oAccesBD.doREQ_SEL_DT(sqlSel1, sNomTableSrc);
                if (dtSrc == null) { throw new NullReferenceException("GroupTable : la table source n'a pas été trouvée "); }
                DataTable dtRef = Util.ReadXmlToDatatable(sNomRef, sNomTableRef);
                if (dtRef == null) { throw new NullReferenceException("GroupTable : n'a pas été trouvé, table " + sNomTableRef); }
                int limref = dtRef.Rows.Count;
                // ColNames only those in the RefTable.
                //      in any case colNames will have the right number of names and in the right order
                string[] ListColName = m_oTrtBD.RecupListNomChamps(dtRef, iPosNomRef);
                int[] ListTaille = m_oTrtBD.RecupListTailleChamps(dtRef, iPosTaillRef);

                // As in the interactive form, the transaction is started with a plain statement
                // before any delete.
                m_oAccesBD.doREQ_ACT("begin transaction");
                if (sNomTableDest == "FICSUP_RESRET")
                {
                    sqlSel1 = "SELECT distinct * FROM " + sNomTableSrc;
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    if (sTypeImport != "Concat")
                    {
                        // With key column KEY and lim-1 column TYP the WHERE ends "KEY is not null
                        // and '' <> KEY and TYP is not null and 'K' = TYP", so rows with an empty
                        // or null key are kept.
                        if (sTypeImport == "Append")
                        {
                            // suppression de ce qui est K dans les periodes en cours de traitement
                            string sqlDel = "Delete From " + sNomTableDest
                                + " Where " + strFiness + "='" + sFiness + "' and "
                                + strPeriode + "='" + sPeriode + "' and "
                                + strAnnee + "='" + sAnnee + "' and "
                                + ListColName[lim] + " is not null and '' <> " + ListColName[lim] + " ";
                            sqlDel = sqlDel + "and " + ListColName[lim - 1] + " is not null and 'K' = " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        else
                        {
                            // suppression des periodes en cours de traitement
                            string sqlDel = "Delete From " + sNomTableDest
                            + " Where " + ListColName[lim] + " is not null and '' <> " + ListColName[lim]
                            + " and " + strFiness + "='" + sFiness + "' and "
                            + strPeriode + "='" + sPeriode + "' and "
                            + strAnnee + "='" + sAnnee + "'";
                            // Unlike Append, any non-empty lim-1 value qualifies, so every keyed
                            // row of the FINESS, period and year is cleared.
                            sqlDel = sqlDel + " and " + ListColName[lim - 1] + " is not null and '' <> " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                    }
                    // Same unmatched-key test as the interactive form, but here the copy below
                    // runs whether or not unmatched rows were found; only the logging depends on
                    // them.
                    sqlSel1 = "Select * FROM T1 where  not exists ( Select * FROM T2 where (T1." + ListColName[lim] + " = T2." + ListColName[lim]
                    + ")and T1." + ListColName[lim] + " is not null) "
                    + "and not exists (Select * FROM T2 where T2." + ListColName[lim] + " is null) ";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    if (dTableResult.Rows.Count > 0)
                    {
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "++++++++" + sNomTableDest + "++++++++");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "Rapport d'anomalies :");
                        EcritFichierLog(sNomLog, false, true, "Champ : Pas de correspondance avec T1 ");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "List des valeurs totales de champ non retrouvées : ");
                        for (int i = 0; i < dTableResult.Rows.Count; i++)
                            EcritFichierLog(sNomLog, false, true, "nb," + dTableResult.Rows[i][0] + ",						" + dTableResult.Rows[i][1]);

                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    else
                    {
                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    // The logged count is T1's row count after the copy.
                    EcritFichierLog(sNomLog, false, true, "Nb. record : "
                    + m_oAccesBD.doREQ_SEL_DT("Select * From T1", "T1").Rows.Count + "\n");
                }
                else if (sNomTableDest == "FICSUP_RESR0S")
                {
                    // Same steps as the FICSUP_RESRET branch, except the deletes filter on FINESS
                    // and year only, so rows of every period in that year are affected.
                    sqlSel1 = "SELECT distinct * FROM " + sNomTableSrc;
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    if (sTypeImport != "Concat")
                    {
                        if (sTypeImport == "Append")
                        {
                            // suppression de ce qui est K dans l'année en cours de traitement
                            string sqlDel = "Delete From " + sNomTableDest
                                + " Where " + strFiness + "='" + sFiness + "' and "
                                + strAnnee + "='" + sAnnee + "' and "
                                + ListColName[lim] + " is not null and '' <> " + ListColName[lim] + " ";
                            sqlDel = sqlDel + "and " + ListColName[lim - 1] + " is not null and 'K' = " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        else
                        {
                            // suppression de l'année en cours de traitement
                            string sqlDel = "Delete From " + sNomTableDest
                            + " Where " + ListColName[lim] + " is not null and '' <> " + ListColName[lim]
                            + " and " + strFiness + "='" + sFiness + "' and "
                            + strAnnee + "='" + sAnnee + "'";
                            sqlDel = sqlDel + " and " + ListColName[lim - 1] + " is not null and '' <> " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                    }

                    sqlSel1 = "Select * FROM T1 where  not exists ( Select * FROM T2 where (T1." + ListColName[lim] + " = T2." + ListColName[lim]
                    + ")and T1." + ListColName[lim] + " is not null) "
                    + "and not exists (Select * FROM T2 where T2." + ListColName[lim] + " is null) ";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    if (dTableResult.Rows.Count > 0)
                    {
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "++++++++" + sNomTableDest + "++++++++");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "Rapport d'anomalies :");
                        EcritFichierLog(sNomLog, false, true, "Champ : Pas de correspondance avec T1 ");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "List des valeurs totales de champ non retrouvées : ");
                        for (int i = 0; i < dTableResult.Rows.Count; i++)
                            EcritFichierLog(sNomLog, false, true, "nb," + dTableResult.Rows[i][0] + ",						" + dTableResult.Rows[i][1]);

                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    else
                    {
                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    EcritFichierLog(sNomLog, false, true, "Nb. record : "
                + m_oAccesBD.doREQ_SEL_DT("Select * From T1", "T1").Rows.Count + "\n");
                }
                else if (sNomTableDest == "FICSUP_RESRD")
                {
                    // Identical to the FICSUP_RESR0S branch, year-wide deletes included.
                    sqlSel1 = "SELECT distinct * FROM " + sNomTableSrc;
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    if (sTypeImport != "Concat")
                    {
                        if (sTypeImport == "Append")
                        {
                            // suppression de ce qui est K dans l'année en cours de traitement
                            string sqlDel = "Delete From " + sNomTableDest
                                + " Where " + strFiness + "='" + sFiness + "' and "
                                + strAnnee + "='" + sAnnee + "' and "
                                + ListColName[lim] + " is not null and '' <> " + ListColName[lim] + " ";
                            sqlDel = sqlDel + "and " + ListColName[lim - 1] + " is not null and 'K' = " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        else
                        {
                            // suppression de l'année en cours de traitement
                            string sqlDel = "Delete From " + sNomTableDest
                            + " Where " + ListColName[lim] + " is not null and '' <> " + ListColName[lim]
                            + " and " + strFiness + "='" + sFiness + "' and "
                            + strAnnee + "='" + sAnnee + "'";
                            sqlDel = sqlDel + " and " + ListColName[lim - 1] + " is not null and '' <> " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                    }
                    sqlSel1 = "Select * FROM T1 where  not exists ( Select * FROM T2 where (T1." + ListColName[lim] + " = T2." + ListColName[lim]
                    + ")and T1." + ListColName[lim] + " is not null) "
                    + "and not exists (Select * FROM T2 where T2." + ListColName[lim] + " is null) ";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    if (dTableResult.Rows.Count > 0)
                    {
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "++++++++" + sNomTableDest + "++++++++");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "Rapport d'anomalies :");
                        EcritFichierLog(sNomLog, false, true, "Champ : Pas de correspondance avec T1 ");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "List des valeurs totales de champ non retrouvées : ");
                        for (int i = 0; i < dTableResult.Rows.Count; i++)
                            EcritFichierLog(sNomLog, false, true, "nb," + dTableResult.Rows[i][0] + ",						" + dTableResult.Rows[i][1]);

                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    else
                    {
                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    EcritFichierLog(sNomLog, false, true, "Nb. record : "
                    + m_oAccesBD.doREQ_SEL_DT("Select * From T1", "T1").Rows.Count + "\n");
                }
                else if (sNomTableDest == "FICSUP_BILTL")
                {
                    // No distinct query runs here. The deletes use the caller's lim, while the
                    // grouping and copy below use the fixed value set after them.
                    if (sTypeImport != "Concat")
                    {
                        if (sTypeImport == "Append")
                        {
                            // suppression des données de l'année concernée
                            string sqlDel = "Delete From " + sNomTableDest
                            + " Where " + strFiness + "='" + sFiness + "' and "
                            + strAnnee + "='" + sAnnee + "' and "
                            + ListColName[lim] + " is not null and '' <> " + ListColName[lim] + " ";
                            sqlDel = sqlDel + "and " + ListColName[lim - 1] + " is not null and 'K' = " + ListColName[lim - 1];
                            m_oAccesBD.doREQ_ACT(sqlDel);
                        }
                        else
                        {
                            // suppression des données de l'année concernée
                            string sqlDel = "Delete From " + sNomTableDest
                            + " Where " + ListColName[lim] + " is not null and '' <> " + ListColName[lim]
                            + " and " + strFiness + "='" + sFiness + "' and "
                            + strAnnee + "='" + sAnnee + "'";
                            sqlDel = sqlDel + " and " + ListColName[lim - 1] + " is not null and '' <> " + ListColName[lim - 1];
                            if (!m_oAccesBD.doREQ_ACT(sqlDel)) throw new Exception("Problème base de données - voir fichier log");
                        }
                    }
                    // From here the key is taken as column 4, so ReqRegrpt groups on it and
                    // ReqCopieNouvEnr starts at column 5, whatever lim the caller passed.
                    lim = 4;
                    // group creation/update for FICSUP_RESxxx tables depending on RefTable used
                    sqlSel1 = m_oTrtBD.ReqRegrpt(ListColName, limref, sNomTableSrc, posdepart, lim);
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");

                    // Any T1 rows are logged under the "Bilan long" label; the copy runs in both
                    // cases.
                    sqlSel1 = "Select * FROM T1";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    if (dTableResult.Rows.Count > 0)
                    {
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "++++++++" + sNomTableDest + "++++++++");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "Rapport d'anomalies :");
                        EcritFichierLog(sNomLog, false, true, "Champ : Pas de correspondance avec T1 ");
                        EcritFichierLog(sNomLog, false, true, "");
                        EcritFichierLog(sNomLog, false, true, "List des valeurs totales de champ non retrouvées : ");
                        for (int i = 0; i < dTableResult.Rows.Count; i++)
                            EcritFichierLog(sNomLog, false, true, "Bilan long," + dTableResult.Rows[i][0] + ",						" + dTableResult.Rows[i][1]);

                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    else
                    {
                        sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                        if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    }
                    EcritFichierLog(sNomLog, false, true, "Nb. record : "
                    + m_oAccesBD.doREQ_SEL_DT("Select * From T1", "T1").Rows.Count + "\n");
                }
                else
                {
                    // For these two tables, destination rows with a non-zero number are removed
                    // before grouping, whatever sTypeImport says.
                    if (sNomTableDest == "FICSUP_RESROS") if (!m_oAccesBD.doREQ_ACT("delete from FICSUP_RESROS where numrosrosnum!=0")) throw new Exception("Problème base de données - voir fichier log");
                    if (sNomTableDest == "FICSUP_RESREN") if (!m_oAccesBD.doREQ_ACT("delete from FICSUP_RESREN where numrennum!=0")) throw new Exception("Problème base de données - voir fichier log");

                    // group creation/update for FICSUP_RESxxx tables depending on RefTable used
                    sqlSel1 = m_oTrtBD.ReqRegrpt(ListColName, limref, sNomTableSrc, posdepart, lim);
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");

                    sqlSel1 = "Select * From T1";
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");

                    // An empty T1 is logged and the method returns without a message box, unlike
                    // the interactive form.
                    if (dTableResult.Rows.Count == 0)
                    {
                        string strTitre = EcritTitreLog("Fichier modifié : " + sNomTableDest + " ");
                        EcritFichierLog(sNomLog, false, true, strTitre + Environment.NewLine + "Aucun enregistrement regroupé");
                        return;
                    }
                    //-------------------------------------------------
                    sqlSel1 = "Select * From T1 ";
                    // This T1 snapshot feeds the duplicate report written before the copy.
                    dTableResult = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1");
                    string[] arrayCondi = { "FICSUP_RESRET", "FICSUP_RESRSA" };
                    sqlSel1 = "Select T1.* FROM T1 Inner Join " + sNomTableDest + " ON T1." + strAnnee + "=" + sNomTableDest + "." + strAnnee
                        + " And T1." + strPeriode + "=" + sNomTableDest + "." + strPeriode
                        + " And T1." + strFiness + " = " + sNomTableDest + "." + strFiness
                        + " And T1." + ListColName[lim] + " = " + sNomTableDest + "." + ListColName[lim];
                    if (UtilFonct.bCompListe(sNomTableDest, arrayCondi))
                    {
                        sqlSel1 = sqlSel1 + " And T1." + ListColName[lim - 1] + " = " + sNomTableDest + "." + ListColName[lim - 1];
                    }
                    // nbenr counts T1 rows whose key already exists in the destination; it is only
                    // reported, and the deletes below do not depend on it.
                    DataTable dt = m_oAccesBD.doREQ_SEL_DT(sqlSel1, sNomTableDest);
                    int nbenr = dt.Rows.Count;
                    string strApend = "";
                    string strNbDifEnr = "";
                    // Both non-Concat modes delete the same destination rows and differ only in
                    // the labels put into the report.
                    if (sTypeImport != "Concat")
                    {
                        if (sTypeImport == "Append")
                        {
                            strApend = "Ecras";
                            // "sMois" clears exactly the given period; any other sTypePeriode also
                            // clears every period that compares at or below it in the same year.
                            if (sTypePeriode == "sMois")
                                sqlSel1 = "Delete From " + sNomTableDest + " Where " + strFiness + "='" + sFiness + "' and "
                                + strPeriode + "='" + sPeriode + "' and " + strAnnee + "='" + sAnnee + "' and "
                                + ListColName[lim] + " is not null and '' <> " + ListColName[lim] + " ";
                            else
                                sqlSel1 = "Delete From " + sNomTableDest + " Where " + strFiness + "='" + sFiness + "' and "
                                + strPeriode + "<='" + sPeriode + "' and " + strAnnee + "='" + sAnnee + "' and "
                                + ListColName[lim] + " is not null and '' <> " + ListColName[lim] + " ";
                            // For the arrayCondi tables a row is only deleted when its lim-1
                            // column is also non-empty.
                            if (UtilFonct.bCompListe(sNomTableDest, arrayCondi))
                            {
                                sqlSel1 = sqlSel1 + " and " + ListColName[lim - 1] + " is not null and '' <> " + ListColName[lim - 1];
                            }
                            if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        else
                        {
                            strApend = "Insert";
                            strNbDifEnr = "Seulement les enregistrements en infos différentes confirmées par l'utilisateur";
                            if (sTypePeriode == "sMois")
                                sqlSel1 = "Delete From " + sNomTableDest + " Where " + ListColName[lim] + " is not null and '' <> " + ListColName[lim]
                                + " and " + strFiness + "='" + sFiness + "' and "
                                + strPeriode + "='" + sPeriode + "' and " + strAnnee + "='" + sAnnee + "'";
                            else
                                sqlSel1 = "Delete From " + sNomTableDest + "  Where " + ListColName[lim] + " is not null and '' <> " + ListColName[lim]
                                + " and " + strFiness + "='" + sFiness + "' and "
                                + strPeriode + "<='" + sPeriode + "' and " + strAnnee + "='" + sAnnee + "'";
                            if (UtilFonct.bCompListe(sNomTableDest, arrayCondi))
                            {
                                sqlSel1 = sqlSel1 + " and " + ListColName[lim - 1] + " is not null and '' <> " + ListColName[lim - 1];
                            }
                            if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                        }
                    }
                    int nbfin, nbinit;
                    string strRapportImp;
                    // cas ou la colonne de clé Ch(lim) n'a pas la même taille pour les 2 fichiers
                    // on recale la taille au plus petit => c'est la taille du ref.
                    int j = lim + 1;
                    // Same size pass as the interactive form, with FICREJMONTANTREJET also left
                    // out.
                    while (j < dtSrc.Columns.Count)
                    {
                        if (ListColName[j] != "" && ListColName[j] != "FICREJMONTANTREJET")
                        {
                            sqlSel1 = m_oTrtBD.ReqVerifValMax(ListColName[j], ListTaille[j]);
                            if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                        }
                        j++;
                    }
                    sqlSel1 = "Select * From T1";
                    // nbfin is read after the size statements and decides both the duplicate
                    // report and the wording of the final message.
                    nbfin = m_oAccesBD.doREQ_SEL_DT(sqlSel1, "T1").Rows.Count;
                    if (dTableResult.Rows.Count > 0 && nbfin > 0)
                    {
                        // Uses the earlier T1 snapshot, with the key at lim and the flag at
                        // limref.
                        EcritFichierLogResRes(sNomLog, sNomTableDest, dTableResult, lim, limref);
                    }
                    sqlSel1 = m_oTrtBD.ReqCopieNouvEnr(sNomTableDest, dtSrc.Columns.Count, ListColName, lim + 1, posdepart);
                    if (!m_oAccesBD.doREQ_ACT(sqlSel1)) throw new Exception("Problème base de données - voir fichier log");
                    sqlSel1 = "Select * From " + sNomTableSrc;
                    nbinit = m_oAccesBD.doREQ_SEL_DT(sqlSel1, sNomTableSrc).Rows.Count;
                    // With rows in T1 the full report is built as in the interactive form;
                    // otherwise only "Nb. record : 0", a newline, the second label and "." remain.
                    if (nbfin > 0)
                    {
                        strRapportImp = nbenr + " valeurs déjà présentes en base. Ecrasement : " + strApend + ". Lignes lues : ";
                        strRapportImp = strRapportImp + nbinit + ". Lignes importées : " + nbfin + "\n" + strNbDifEnr + ".";
                    }
                    else
                    {
                        strRapportImp = "Nb. record : " + nbfin + "\n" + strNbDifEnr + ".";
                    }
                    // The report is shown in a message box even in this form, then appended to the
                    // log.
                    MessageBox.Show(strRapportImp, "Import de données dans " + sNomTableDest + " ");
                    EcritFichierLog(sNomLog, false, true, strRapportImp);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Copies to sFicOut each line of sFicIn that passes, in order: FINESS at characters 0–8,
        /// type at 9–11, year and period at 12–17 no later than the parameters, and the BIL/000
        /// test. The first failing check counts the line as KO and records the reason. Parameters
        /// come from the database, counts return through the out arguments, and the log receives
        /// the title, the counts and the errors.
        /// </summary>
        public void CompPeriodeParamVsFic(string sPathApp, string sFicIn, string sFicOut, string sFicLog, string sNomProduit, bool bAffCart, string sTypeFic, bool bAppendFicOut, out int iNbLu, out int iNbOK, out int iNbKO)
        {
            CFonctions Util = new CFonctions();

            string ChPeriod = "sPeriod";
            string ChAnnee = "sAnnee";
            string ChFiness = "sFINESS";
            string sPeriod, sAnnee, sFiness;
            string sEnrFicError = "";
            string strLigne;

            iNbLu = 0;
            iNbOK = 0;
            iNbKO = 0;
            // Values that bCompListe tests against the six period characters of each line.
            string[] arraySemTest = { "BIL", "000" };

            // Parametres des periode/année valides
            sPeriod = m_oTrtBD.RechBDDParamByNom(sPathApp, ChPeriod);
            sAnnee = m_oTrtBD.RechBDDParamByNom(sPathApp, ChAnnee);
            sFiness = m_oTrtBD.RechBDDParamByNom(sPathApp, ChFiness);

            // The reader and writer are created before the try, so a failure to open either throws
            // as is, not as the rewrapped error below; the output is appended or overwritten
            // according to bAppendFicOut.
            StreamReader g_objStreamReader = new StreamReader(sFicIn, System.Text.Encoding.Default);

            StreamWriter g_objStreamWriterCodeATester = new StreamWriter(sFicOut, bAppendFicOut, System.Text.Encoding.Default);

            try
            {
                while ((strLigne = g_objStreamReader.ReadLine()) != null)
                {
                    try
                    {
                        iNbLu++;
                        // A line too short for these fields throws from Substring and is counted
                        // KO by the inner catch with the exception message, so a bad line does not
                        // stop the loop.
                        if (strLigne.Substring(0, 9) != sFiness)
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Finess du FICHSUP = " + sFiness + " differents Finess de l'enregistrement = " + strLigne.Substring(0, 9) + System.Environment.NewLine;
                        }
                        else if (strLigne.Substring(9, 3) != sTypeFic)
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Type du FICHSUP = " + sTypeFic + " different Type de l'enregistrement = " + strLigne.Substring(9, 3) + System.Environment.NewLine;
                        }
                        else if (System.Convert.ToInt64(strLigne.Substring(12, 6)) > System.Convert.ToInt64(sAnnee + sPeriod))
                        {
                            // Reached when characters 12–17, parsed as Int64, exceed the year
                            // followed by the period: with a four-digit year and a two-digit
                            // period, any later period or year compares larger. Non-digit text
                            // throws and lands in the inner catch.
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            // The message prints characters 16–17 as the line's period and 12–15
                            // as its year.
                            sEnrFicError += "Période/Année du FICHSUP = " + sPeriod + " de " + sAnnee + " > Période/Année de l'enregistrement  = " + strLigne.Substring(16, 2) + " de " + strLigne.Substring(12, 4) + System.Environment.NewLine;
                        }
                        else if (Util.bCompListe(strLigne.Substring(12, 6), arraySemTest))
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Cet enregistrement n'est pas concerné, période = BIL" + System.Environment.NewLine;
                        }
                        else
                        {
                            iNbOK++;
                            // Accepted lines are written unchanged, in input order.
                            g_objStreamWriterCodeATester.WriteLine(strLigne);
                        }
                    }
                    catch (Exception e)
                    {
                        iNbKO++;
                        sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                        sEnrFicError += "Erreur = " + e.Message + System.Environment.NewLine;
                    }
                }
            }
            catch
            {
                // Failures outside the per-line handling, such as a read error, are rethrown with
                // the source file name; finally closes both files either way.
                throw new Exception("AdaptFichier : Pb avec le fichier source " + sFicIn);
            }
            finally
            {
                g_objStreamReader.Close();
                g_objStreamWriterCodeATester.Close();
            }
            string strLogAll;
            strLogAll = "";
            strLogAll += this.EcritTitreLog("Compare la période des enregistrements avec les paramètres d'appli");
            strLogAll += this.EcritResultLog(iNbLu, iNbOK, iNbKO);

            // Per-record errors are added only when some line failed, right after the heading
            // EcritResultLog writes for that case.
            if (iNbKO > 0)
            {
                strLogAll = strLogAll + sEnrFicError + System.Environment.NewLine;
            }

            // Appended to the log, with the cartouche when bAffCart is set, which reads the
            // parameters from the database again.
            this.EcritFichierLog(sPathApp, sNomProduit, sFicLog, bAffCart, false, true, strLogAll);
        }

        /// <summary>
        /// Same filter as the form above, with FINESS, period and year passed in. The checks are a
        /// sequence of ifs ending in continue, so the first failure decides the reason and later
        /// checks are skipped.
        /// </summary>
        public void CompPeriodeParamVsFic(string sPathApp, string sFicIn, string sFicOut, string sFicLog, string sNomProduit, bool bAffCart, string sTypeFic, bool bAppendFicOut, out int iNbLu, out int iNbOK, out int iNbKO, string sFiness, string sPeriode, string sAnnee, string sTypePeriode)
        {
            CFonctions Util = new CFonctions();

            string sEnrFicError = "";

            string strLigne;

            iNbLu = 0;
            iNbOK = 0;
            iNbKO = 0;
            string[] arraySemTest = { "BIL", "000" };
            FormatChecker utilFmt = new FormatChecker();

            StreamReader g_objStreamReader = new StreamReader(sFicIn, System.Text.Encoding.Default);

            StreamWriter g_objStreamWriterCodeATester = new StreamWriter(sFicOut, bAppendFicOut, System.Text.Encoding.Default);

            try
            {
                while ((strLigne = g_objStreamReader.ReadLine()) != null)
                {
                    try
                    {
                        iNbLu++;
                        // For ACE files the SMUR code at characters 18–26 is checked with the
                        // FINESS and year first; a failure skips the other checks.
                        if (sTypeFic == "ACE")
                        {
                            if (!utilFmt.VerifFmtFinessSMUR(sPathApp, sFiness, strLigne.Substring(18, 9), sAnnee))
                            {
                                iNbKO++;
                                sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                                sEnrFicError += "FINESS de la clinique " + sFiness + " différent du Code SMUR ACE = " + strLigne.Substring(18, 9) + System.Environment.NewLine;
                                continue;
                            }
                        }
                        if (strLigne.Substring(0, 9) != sFiness)
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Finess du FICHSUP = " + sFiness + " differents Finess de l'enregistrement = " + strLigne.Substring(0, 9) + System.Environment.NewLine;
                            continue;
                        }
                        if (strLigne.Substring(9, 3) != sTypeFic)
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Type du FICHSUP = " + sTypeFic + " different Type de l'enregistrement = " + strLigne.Substring(9, 3) + System.Environment.NewLine;
                            continue;
                        }
                        // "sPeriod" accepts any earlier period or year; any other sTypePeriode
                        // requires an exact match.
                        if (sTypePeriode == "sPeriod")
                        {
                            if (System.Convert.ToInt64(strLigne.Substring(12, 6)) > System.Convert.ToInt64(sAnnee + sPeriode))
                            {
                                iNbKO++;
                                sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                                sEnrFicError += "Période/Année du FICHSUP = " + sPeriode + " de " + sAnnee + " > Période/Année de l'enregistrement  = " + strLigne.Substring(16, 2) + " de " + strLigne.Substring(12, 4) + System.Environment.NewLine;
                                continue;
                            }
                        }
                        else
                        {
                            // The line must carry exactly the given year and period; the message
                            // wording is the same as in the later-period case.
                            if (System.Convert.ToInt64(strLigne.Substring(12, 6)) != System.Convert.ToInt64(sAnnee + sPeriode))
                            {
                                iNbKO++;
                                sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                                sEnrFicError += "Période/Année du FICHSUP = " + sPeriode + " de " + sAnnee + " > Période/Année de l'enregistrement  = " + strLigne.Substring(16, 2) + " de " + strLigne.Substring(12, 4) + System.Environment.NewLine;
                                continue;
                            }
                        }
                        if (Util.bCompListe(strLigne.Substring(12, 6), arraySemTest))
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Cet enregistrement n'est pas concerné, période = BIL" + System.Environment.NewLine;
                            continue;
                        }
                        iNbOK++;
                        g_objStreamWriterCodeATester.WriteLine(strLigne);
                    }
                    catch (Exception e)
                    {
                        iNbKO++;
                        sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                        sEnrFicError += "Erreur = " + e.Message + System.Environment.NewLine;
                    }
                }
            }
            catch
            {
                throw new Exception("AdaptFichier : Pb avec le fichier source " + sFicIn);
            }
            finally
            {
                g_objStreamReader.Close();
                g_objStreamWriterCodeATester.Close();
            }
            string strLogAll;
            strLogAll = "";
            strLogAll += this.EcritTitreLog("Compare la période des enregistrements avec les paramètres d'appli");
            strLogAll += this.EcritResultLog(iNbLu, iNbOK, iNbKO);

            if (iNbKO > 0)
            {
                strLogAll = strLogAll + sEnrFicError + System.Environment.NewLine;
            }

            this.EcritFichierLog(sPathApp, sNomProduit, sFicLog, bAffCart, false, true, strLogAll);
        }
        /// <summary>
        /// Same filter for a layout where the type sits at characters 18–20 and the year and period
        /// at 21–26, year at 21–24 and period at 25–26; this form has no ACE check.
        /// </summary>
        public void CompPeriodeLac(string sPathApp, string sFicIn, string sFicOut, string sFicLog, string sNomProduit, bool bAffCart, string sTypeFic, bool bAppendFicOut, out int iNbLu, out int iNbOK, out int iNbKO, string sFiness, string sPeriode, string sAnnee, string sTypePeriode)
        {
            CFonctions Util = new CFonctions();

            string sEnrFicError = "";

            string strLigne;

            iNbLu = 0;
            iNbOK = 0;
            iNbKO = 0;
            string[] arraySemTest = { "BIL", "000" };

            StreamReader g_objStreamReader = new StreamReader(sFicIn, System.Text.Encoding.Default);

            StreamWriter g_objStreamWriterCodeATester = new StreamWriter(sFicOut, bAppendFicOut, System.Text.Encoding.Default);

            try
            {
                while ((strLigne = g_objStreamReader.ReadLine()) != null)
                {
                    try
                    {
                        iNbLu++;
                        if (strLigne.Substring(0, 9) != sFiness)
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Finess du FICHSUP = " + sFiness + " differents Finess de l'enregistrement = " + strLigne.Substring(0, 9) + System.Environment.NewLine;
                            continue;
                        }
                        // The type is read at 18–20 here, not at 9–11 as in CompPeriodeParamVsFic.
                        if (strLigne.Substring(18, 3) != sTypeFic)
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Type du FICHSUP = " + sTypeFic + " different Type de l'enregistrement = " + strLigne.Substring(18, 3) + System.Environment.NewLine;
                            continue;
                        }
                        if (sTypePeriode == "sPeriod")
                        {
                            // Year and period are read as one number from characters 21–26.
                            if (System.Convert.ToInt64(strLigne.Substring(21, 6)) > System.Convert.ToInt64(sAnnee + sPeriode))
                            {
                                iNbKO++;
                                sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                                sEnrFicError += "Période/Année du FICHSUP = " + sPeriode + " de " + sAnnee + " > Période/Année de l'enregistrement  = " + strLigne.Substring(25, 2) + " de " + strLigne.Substring(21, 4) + System.Environment.NewLine;
                                continue;
                            }
                        }
                        else
                        {
                            if (System.Convert.ToInt64(strLigne.Substring(21, 6)) != System.Convert.ToInt64(sAnnee + sPeriode))
                            {
                                iNbKO++;
                                sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                                sEnrFicError += "Période/Année du FICHSUP = " + sPeriode + " de " + sAnnee + " > Période/Année de l'enregistrement  = " + strLigne.Substring(25, 2) + " de " + strLigne.Substring(21, 4) + System.Environment.NewLine;
                                continue;
                            }
                        }
                        if (Util.bCompListe(strLigne.Substring(21, 6), arraySemTest))
                        {
                            iNbKO++;
                            sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                            sEnrFicError += "Cet enregistrement n'est pas concerné, période = BIL" + System.Environment.NewLine;
                            continue;
                        }
                        iNbOK++;
                        g_objStreamWriterCodeATester.WriteLine(strLigne);
                    }
                    catch (Exception e)
                    {
                        iNbKO++;
                        sEnrFicError += "Enr " + iNbLu + " : " + strLigne + System.Environment.NewLine + System.Environment.NewLine;
                        sEnrFicError += "Erreur = " + e.Message + System.Environment.NewLine;
                    }
                }
            }
            catch
            {
                throw new Exception("AdaptFichier : Pb avec le fichier source " + sFicIn);
            }
            finally
            {
                g_objStreamReader.Close();
                g_objStreamWriterCodeATester.Close();
            }
            string strLogAll;
            strLogAll = "";
            strLogAll += this.EcritTitreLog("Compare la période des enregistrements avec les paramètres d'appli");
            strLogAll += this.EcritResultLog(iNbLu, iNbOK, iNbKO);

            if (iNbKO > 0)
            {
                strLogAll = strLogAll + sEnrFicError + System.Environment.NewLine;
            }

            this.EcritFichierLog(sPathApp, sNomProduit, sFicLog, bAffCart, false, true, strLogAll);
        }

        /// <summary>
        /// Returns the row of reference table sNomTable whose sPKey column equals sFic, after
        /// making that column the table's primary key so that Rows.Find can use it. An unknown
        /// value throws with the file number in the message.
        /// </summary>
        public DataRow RechInfosFormat(string sFic, string sNomRef, string sNomTable, string sPKey)
        {
            FormatChecker Util = new FormatChecker();

            DataTable dTable;
            dTable = Util.ReadXmlToDatatable(sNomRef, sNomTable);
            DataRow drRowsFic1;
            DataColumn[] pk = { dTable.Columns[sPKey] };
            dTable.PrimaryKey = pk;
            // Find throws if sFic cannot be converted to the key column's type; otherwise a miss
            // returns null, handled below.
            drRowsFic1 = dTable.Rows.Find(sFic);
            if (drRowsFic1 == null)
            {
                throw new NullReferenceException("sqlSel : CMetier.ProxSous " + sFic + " n'est pas un numero de fichier connu, Contactez le SAV ");
            }
            return drRowsFic1;
        }
        /* FONCTION TESTUNICITE
		 * PARAMS : 
		 * sListChampsUnique: liste des noms des champs à tester
		 * sListVal: liste des valeurs à tester pour les champs concernés (dans l'ordre de sListChampsUnique)
		 * sNomTable: nom de la table du record à examiner
		 * sNomTableCfg : nom de la table contenant d'éventuels paramètres supplémentaires à l'unicité
		 * sCondition : string contenant SQL supplémentaire ajouté ds le where
		 * ne retourne rien OU genere une exception qui devra être ramassée par la fonction appelante
		 */
        public void TestUnicite(string sConnectString, string[] sListChampsUnique, string[] sListVal, string sNomTable, string sNomTableCfg, string sCondition, string NumEnr)
        {
            string strSQL = "";
            // Names and values are paired by index, so their lengths must match.
            if (!(sListChampsUnique.Length == sListVal.Length))
            {
                throw new Exception("Erreur de nb de paramètres entre noms des champs et valeurs fournis; Contactez le SAV");
            }
            // The statement is "Select * From [T] Inner Join T", plus " ON 1=1 Inner Join cfg"
            // when a config table is given, then sCondition verbatim. The field tests follow as "
            // and ...", so sCondition must supply the join condition or WHERE clause they extend.
            strSQL = strSQL + "Select * From [" + sNomTable + "] Inner Join " + sNomTable;
            if (sNomTableCfg != null) strSQL = strSQL + " ON 1=1 Inner Join " + sNomTableCfg;
            strSQL += sCondition;

            for (int i = 0; i < sListChampsUnique.Length; i++)
            {
                // Fields named "sNoVal" are skipped. Example: names {"Code", "sNoVal"} with values
                // {"O'K", "x"} add " and [Code]='O''K' ".
                if (sListChampsUnique[i] != "sNoVal")
                    strSQL = strSQL + " and [" + sListChampsUnique[i] + "]='" + EchapSql(sListVal[i]) + "' ";
            }
            // A null result is reported as a missing table.
            DataTable dt = m_oAccesBD.doREQ_SEL_DT(strSQL, sNomTable);
            if (dt == null)
            {
                throw new NullReferenceException("FAForm.TestUnicité : la table " + sNomTable + " n'a pas été trouvé ");
            }

            // Zero rows pass, and one row whose NumChrono equals NumEnr is the record itself and
            // passes too. One other row throws a duplicate message, and more than one row throws
            // an integrity error.
            if (dt.Rows.Count == 1)
            {
                // NumChrono must be among the result columns, otherwise the column indexer throws.
                if (dt.Rows[0]["NumChrono"].ToString() != NumEnr)	// NumChrono used as PK
                {
                    string strMessage;
                    // A first value of "sNoVal" selects the message about inconsistent parameters,
                    // checked before the table-specific message.
                    if (sListVal[0] == "sNoVal")
                    {
                        strMessage = "Certains paramètres d'appli comme Annee/Periode/Finess sont peut être incohérents avec ce que vous venez de saisir "
                        + "ou Avez vous saisi un STC différent de celui inhérent à votre région";
                        throw new Exception(strMessage);
                    }
                    if (sNomTable == "FICSUP_VALSTC")
                    {
                        strMessage = "Le code que vous tentez de rentrer "
                            + "est déjà présent en base. Contactez le SAV pour plus d'informations.";
                        throw new Exception(strMessage);
                    }
                    strMessage = "Vous tentez de rentrer des valeurs qui sont déjà présentes"
                        + " en base de données. Contactez le SAV pour plus d'informations.";
                    throw new Exception(strMessage);
                }
            }
            else if (dt.Rows.Count > 1)
            {
                // Several matching rows mean the tested fields already repeat in the table, which
                // is reported as a loss of integrity.
                throw new Exception("Perte d'intégrité de BDD : voir avec le SAV");
            }
        }


    }
}
