/*
 * Groups helper routines for the WinForms screens: building the data paths and database objects at
 * start-up, loading reference lists into combo boxes, checked list boxes or tables, sizing grid
 * columns, checking entries for uniqueness and format, and converting amounts between decimal text
 * and an implied-decimal form. The constructor must run first, because it sets the executable
 * folder and the AccesBD instance that the query loaders use directly and the tag routines use
 * through the DatabaseProcessor. Reference lists come either from XML files read with
 * FormatChecker or from SQL queries. The object-based loaders choose their binding from the
 * runtime type of the control passed in, and they return null instead of throwing when anything
 * fails. Selected file tags are stored as one semicolon-separated string: SauvListFicCfg joins and
 * stores it, and ChargementValListe reads and splits it to tick list items.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;

using FICHSUP.BDD;
using QUATEVIA.API.PP.UTILS.DESIGN;
using QUATEVIA.API.PP.UTILS.BD;
using QUATEVIA.API.PP.UTILS;
using FICHSUP.metier;
using FICHSUP.Format;
using FICHSUP_T2A7.Properties;
using Quatevia.Outils.ParamRep;
using Quatevia.Outils.Format;

namespace FICHSUP_T2A7.Classe
{
    /// <summary>
    /// Every field is set in the constructor, and the methods below read _PathApplication,
    /// _oAccesBD and _oTrtBD from it.
    /// </summary>
    public class Util
    {
        #region VARIABLES

        //Repertoire de l'application EXE
        public string _PathApplication;
        //Repertoire de l'application WORKAPP
        public string _PathWorkApp;
        //Chaine de Connection
        public string _ConnectionString;
        //Gestion de la BDD
        public DatabaseProcessor _oTrtBD;
        //Configuration de la BDD
        
        public AccesBD _oAccesBD;
        /// <summary>
        /// Built on the same AccesBD as _oTrtBD; the constructor uses it once to read the version
        /// information.
        /// </summary>
        public CMetier _oMet;
         #endregion
        #region VARIABLES Publique
        /// <summary>
        /// Filled by the constructor through InfoCfg; no method in this class writes it afterwards.
        /// </summary>
        public string _Version;
        public string[] _TABpref;

        #endregion
        /// <summary>
        /// Constructeur de la classe Util
        /// </summary>
        public Util()
        {
            // The folder is taken from the running executable's path, so every path built below
            // from app settings is anchored to the program's own folder, not to the current
            // directory.
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(Application.ExecutablePath);
            //recuperation du reperoire de l'application
            _PathApplication = fileInfo.DirectoryName;
            
            // An empty working-folder setting puts the database under the executable folder, and
            // _PathWorkApp then stays null. Otherwise the working folder is used. The MDBPMSI
            // setting is appended as is, so it must start with a path separator: a folder D:\Work
            // with \Base.mdb gives Data Source=D:\Work\Base.mdb.
            if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail == string.Empty)
            {
                _ConnectionString = "Data Source=" + _PathApplication +
                ConfigurationManager.AppSettings["MDBPMSI"];
            }
            else
            {
                _PathWorkApp = Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail.ToString();
                _ConnectionString = "Data Source=" + _PathWorkApp +
                ConfigurationManager.AppSettings["MDBPMSI"];
            }
            // One AccesBD instance is created before the two objects that wrap it, and it is
            // shared by _oTrtBD, _oMet and the query-based loaders of this class.
            _oAccesBD = new AccesBD();
            _oTrtBD = new DatabaseProcessor(_oAccesBD);
            _oMet = new CMetier(_oAccesBD);           

            string sSignature;
            // InfoCfg fills _Version and a signature that is kept only in a local variable; the
            // info file path is the executable folder followed by the PmsiInfo setting.
            _oMet.InfoCfg(_PathApplication, out _Version, out sSignature, (_PathApplication + ConfigurationManager.AppSettings["PmsiInfo"]));
        }

        /// <summary>
        /// Affiche les exceptions de base de donnée
        /// </summary>
        /// <param name="ex">exception</param>
        public void ExceptionBD(System.Data.SqlClient.SqlException ex)
        {
            
            try
            {
                string sMessage;
                // The numeric error code selects the message; codes without a case show the
                // server's own text unchanged.
                switch (ex.Number)
                {
                    case 547:
                        // IndexOf is case-sensitive here, so only an upper-case INSERT in the
                        // server text gives the save wording; every other 547 message gives the
                        // delete wording.
                        if (ex.Message.IndexOf("INSERT") > -1)
                        {
                            sMessage = "Enregistrement impossible.";
                        }
                        else
                        {
                            sMessage = "Suppression impossible.";
                        }
                        break;

                    case 2627:
                        sMessage = "Enregistrement existant ou clé primaire incorrecte.";
                        break;

                    default:
                        sMessage = ex.Message;
                        break;
                }

                MessageBox.Show(sMessage);
            }
            catch
            {
                // si erreur sur le Format des messages, ce n'est pas la peine d'afficher une erreur
            }
        }      

        /// <summary>
        /// Affiche les exceptions
        /// </summary>
        /// <param name="ex">exception</param>
        public void Exception(Exception ex)
        {
            // Shows only the message text, without the exception type or stack trace.
            MessageBox.Show(ex.Message);
        }     

        /// <summary>
        /// Rempli un DataGrid à partir d'un Dataset
        /// </summary>
        /// <param name="NomDataGrid">NomDataGrid Datagrid à modifier</param>
        /// <param name="NomDataSet">NomDataSet Dataset contenant les données</param>
        /// <param name="Columns">Liste des Colonnes </param>
        /// <param name="LibColumns">Libelle affichés en entete des colonnes </param>
        public void RemplirDataGrid(System.Windows.Forms.DataGrid NomDataGrid, System.Data.DataSet NomDataSet, string[] Columns, string[] LibColumns)
        {
            try
            {
                // The grid is bound to the first table's default view, so any sort or filter set
                // on that view also applies to what the grid shows.
                NomDataGrid.DataSource = NomDataSet.Tables[0].DefaultView;

                // A style is built for each table in the set, but the grid's styles are cleared
                // before each one is added, so with several tables only the style of the last
                // table remains. The same Columns list is used for every table.
                foreach (DataTable dt in NomDataSet.Tables)
                {
                    DataGridTableStyle dts = new DataGridTableStyle();
                    // The grid applies a table style only when its MappingName equals the bound
                    // list's table name, so this name is what links the colours and columns below
                    // to the data.
                    dts.MappingName = dt.TableName;
                    dts.AlternatingBackColor = System.Drawing.Color.Lavender;
                    dts.BackColor = System.Drawing.Color.WhiteSmoke;
                    dts.GridLineColor = System.Drawing.Color.LemonChiffon;
                    dts.HeaderBackColor = System.Drawing.Color.LightSteelBlue;
                    dts.RowHeadersVisible = false;
                    dts.HeaderFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
                    dts.HeaderForeColor = System.Drawing.SystemColors.ControlText;
                    dts.ReadOnly = true;

                    // Columns and LibColumns are paired by index, so LibColumns needs at least as
                    // many entries as Columns or an IndexOutOfRangeException is raised. Once a
                    // style lists its columns explicitly, only those columns are shown.
                    for (int i = 0; i < Columns.Length; i++)
                    {
                        System.Windows.Forms.DataGridColumnStyle TextCol = new System.Windows.Forms.DataGridTextBoxColumn();
                        TextCol.MappingName = Columns[i];
                        TextCol.HeaderText = LibColumns[i];
                        dts.GridColumnStyles.Add(TextCol);
                    }




                    NomDataGrid.TableStyles.Clear();
                    NomDataGrid.TableStyles.Add(dts);

                    NomDataGrid.FlatMode = true;
                    NomDataGrid.CaptionVisible = false;
                    // An empty DataMember makes the grid show DataSource itself, which is the
                    // first table's view.
                    NomDataGrid.DataMember = "";
                    NomDataGrid.Dock = DockStyle.Fill;
                    NomDataGrid.Location = new System.Drawing.Point(0, 0);
                    NomDataGrid.ReadOnly = true;
                }
            }
            catch
            {
                throw;
            }
        }       

        /// <summary>
        /// Ajoute une colonne dans une table
        /// </summary>
        /// <param name="NomDataSet">Nom des Dataset</param>
        /// <param name="NomColumn">Nom de la colonne a Ajouter</param>
        /// <param name="ValeurColumn">Valeur par defaut de la colonne</param>
        public void AjoutColumn(System.Data.DataSet NomDataSet, int IndexColumn, string NomColumn, string ValeurColumn)
        {
            try
            {
                // The new column holds strings and uses NomColumn as both name and caption; a name
                // already present in the table makes Columns.Add throw a DuplicateNameException.
                DataColumn Column = new DataColumn();
                Column.DataType = System.Type.GetType("System.String");
                Column.Caption = NomColumn;
                Column.ColumnName = NomColumn;
                Column.DefaultValue = ValeurColumn;

                // Only the first table of the set receives the column, and Columns.Add places it
                // after the existing columns.
                DataTable dt = NomDataSet.Tables[0];
                dt.Columns.Add(Column);

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    dt.Rows[i].ItemArray[IndexColumn] = ValeurColumn;
                }
            }
            catch
            {
                throw;
            }
        }       

        /// <summary>
        /// Redimentionne les colonnes d'une datagrid en utilisant les classes QUATEVIA
        /// </summary>
        /// <param name="oDataGrid">nom de la datagrid à redimentionner</param>
        public void DataGridColumnAutoResize(ref QUATEVIADataGrid oDataGrid, int NbColumnAjoute)
        {
            try
            {
                DataTable table;
                // The exact runtime type is compared, so only DataTable, DataView and DataSet
                // themselves are accepted; a derived type reaches the exception below, and a null
                // DataSource raises a NullReferenceException.
                if (oDataGrid.DataSource.GetType() == typeof(System.Data.DataTable)) { table = (DataTable)oDataGrid.DataSource;}
                else if (oDataGrid.DataSource.GetType() == typeof(System.Data.DataView))
                {
                    DataView View = (DataView) oDataGrid.DataSource;
                    table = View.Table;
                }
                else if (oDataGrid.DataSource.GetType() == typeof(System.Data.DataSet))
                {
                    DataSet ds = (DataSet)oDataGrid.DataSource;
                    // For a DataSet the table is chosen by the grid's DataMember; an empty or
                    // unknown member gives a null table and a NullReferenceException on the next
                    // line.
                    table = ds.Tables[oDataGrid.DataMember];
                }
                else {
                    throw  new Exception("Type de source de donnée non prit en charge (Type autorisés : DataTable, Dataview et Dataset)");
                }
                string tableName = table.TableName;

                // Text is measured with the grid's own Graphics, so the widths come out in the
                // grid's pixel units.
                Graphics graphics = oDataGrid.CreateGraphics();

                int m = 0, n = 0, p = 0;
                int[] DisplayColumns = new int[table.Columns.Count];
                int[] DisplayColumnsStyle = new int[table.Columns.Count];
                float[] maxwidth = new float[table.Columns.Count];
                SizeF stringBounds;
                Font font;
                // This first pass lists the visible styles. n counts styles in the order their
                // columns appear in the table, and a style counts only with a positive width.
                // Styles are therefore expected to follow the table's column order, and a table
                // style named after the table must exist. Example: table columns A, B and C with
                // styles for A at width 0 and C at width 80 give p = 1 and DisplayColumnsStyle =
                // {1}.
                foreach (DataColumn dataColumn in table.Columns)
                {
                    
                    if (oDataGrid.TableStyles[tableName].GridColumnStyles.Contains(dataColumn.ColumnName))
                    {
                        
                        if (oDataGrid.TableStyles[tableName].GridColumnStyles[n].Width > 0)
                        {
                            DisplayColumns[p] = m;
                            DisplayColumnsStyle[p] = n;
                            p++;
                        }
                        n++;
                    }
                    m++;
                }
                // Only the p visible styles are sized below.
                Array.Resize(ref DisplayColumnsStyle, p);

                font = oDataGrid.TableStyles[tableName].HeaderFont;
                p = 0;
                // Each visible style starts from its header width, measured in the header font.
                // The factor (1 + 2 / width) adds a flat 2 pixels: a 40-pixel header gives 40 ×
                // 1.05 = 42.
                foreach (int i in DisplayColumnsStyle)
                {
                    stringBounds = graphics.MeasureString(oDataGrid.TableStyles[tableName].GridColumnStyles[i].HeaderText, font);
                    maxwidth[p] = stringBounds.Width * (1F + 2 / stringBounds.Width);
                    p++;
                }

                foreach (DataRow dataRow in table.Rows)
                {
                    p = 0;
                    // Deleted rows are skipped because reading their current values throws, and
                    // rows whose first field is DBNull are skipped as well.
                    if (dataRow.RowState != DataRowState.Deleted && dataRow[0]!= System.DBNull.Value)
                    {
                        object[] rows = dataRow.ItemArray;
                        m = 0;

                        // Each field is measured with the grid's cell font and may raise the
                        // running maximum of its slot. p counts every field of the row, so row
                        // widths go into slots by table column position.
                        foreach (object o in rows)
                        {
                            // A DBNull field turns into an empty string here.
                            string st = o.ToString();

                            font = oDataGrid.Font;
                            stringBounds = graphics.MeasureString(st, font);
                            float newWidth = stringBounds.Width * (1F + 2 / stringBounds.Width);

                            if (maxwidth[p] < newWidth)
                            {
                                maxwidth[p] = newWidth;
                            }
                            p++;
                            m++;
                        }
                    }
                }
                p = 0;
                // Slots are handed out in order to the visible styles. Convert.ToInt32 rounds to
                // the nearest integer, so 42.4 gives 42 and 42.6 gives 43.
                foreach (int i in DisplayColumnsStyle)
                {
                    oDataGrid.TableStyles[tableName].GridColumnStyles[i].Width = Convert.ToInt32(maxwidth[p]);
                    p++;
                }
                // The Graphics obtained from CreateGraphics is released once all measuring is
                // done.
                graphics.Dispose();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Redimentionne les colonnes d'une datagrid
        /// </summary>
        /// <param name="oDataGrid">nom de la datagrid à redimentionner</param>
        public void DataGridColumnAutoResize(ref DataGrid oDataGrid, int NbColumnAjoute)
        {
            // Measures like the overload above, but for a standard DataGrid, and adds one step:
            // before the widths are applied, the width slots are reordered by NbColumnAjoute.
            try
            {
                DataTable table;
                if (oDataGrid.DataSource.GetType() == typeof(System.Data.DataTable)) { table = (DataTable)oDataGrid.DataSource; }
                else if (oDataGrid.DataSource.GetType() == typeof(System.Data.DataView))
                {
                    DataView View = (DataView)oDataGrid.DataSource;
                    table = View.Table;
                }
                else if (oDataGrid.DataSource.GetType() == typeof(System.Data.DataSet))
                {
                    DataSet ds = (DataSet)oDataGrid.DataSource;
                    table = ds.Tables[oDataGrid.DataMember];
                }
                else
                {
                    throw new Exception("Type de source de donnée non prit en charge (Type autorisés : DataTable, Dataview et Dataset)");
                }
                string tableName = table.TableName;

                Graphics graphics = oDataGrid.CreateGraphics();

                int m = 0, n = 0, p = 0;
                int[] DisplayColumns = new int[table.Columns.Count];
                int[] DisplayColumnsStyle = new int[table.Columns.Count];
                float[] maxwidth = new float[table.Columns.Count];
                // maxwidth2 keeps a copy of the measured widths while maxwidth is rewritten in the
                // new order.
                float[] maxwidth2 = new float[table.Columns.Count];
                SizeF stringBounds;
                Font font;
                foreach (DataColumn dataColumn in table.Columns)
                {

                    if (oDataGrid.TableStyles[tableName].GridColumnStyles.Contains(dataColumn.ColumnName))
                    {

                        if (oDataGrid.TableStyles[tableName].GridColumnStyles[n].Width > 0)
                        {
                            DisplayColumns[p] = m;
                            DisplayColumnsStyle[p] = n;
                            p++;
                        }
                        n++;
                    }
                    m++;
                }
                // Only the p visible styles are sized below.
                Array.Resize(ref DisplayColumnsStyle, p);

                font = oDataGrid.TableStyles[tableName].HeaderFont;
                p = 0;
                foreach (int i in DisplayColumnsStyle)
                {
                    stringBounds = graphics.MeasureString(oDataGrid.TableStyles[tableName].GridColumnStyles[i].HeaderText, font);
                    maxwidth[p] = stringBounds.Width * (1F + 2 / stringBounds.Width);
                    p++;
                }

                // Row measuring is the same as in the other overload: slot p follows each field's
                // table column position.
                foreach (DataRow dataRow in table.Rows)
                {
                    p = 0;
                    if (dataRow.RowState != DataRowState.Deleted && dataRow[0] != System.DBNull.Value)
                    {
                        object[] rows = dataRow.ItemArray;
                        m = 0;

                        foreach (object o in rows)
                        {
                            string st = o.ToString();

                            font = oDataGrid.Font;
                            stringBounds = graphics.MeasureString(st, font);
                            float newWidth = stringBounds.Width * (1F + 2 / stringBounds.Width);

                            if (maxwidth[p] < newWidth)
                            {
                                maxwidth[p] = newWidth;
                            }
                            p++;
                            m++;
                        }
                    }
                }
                // The last NbColumnAjoute slots move to the front, and the others shift right
                // while keeping their order. With five slots a, b, c, d, e and NbColumnAjoute 1
                // the result is e, a, b, c, d. With 0, or with the full column count, the order is
                // unchanged. NbColumnAjoute must lie between 0 and the table's column count for
                // the indexes to stay in range.
                maxwidth.CopyTo(maxwidth2, 0);
                int j = 0;
                for (n = maxwidth.Length - NbColumnAjoute; n <= maxwidth.Length - 1 ; n++)
                {
                    maxwidth[j] = maxwidth2[n];
                    j++;
                }
                j = NbColumnAjoute;
                for (n = 0; n <= maxwidth.Length - NbColumnAjoute - 1; n++)
                {
                    maxwidth[j] = maxwidth2[n];
                    j++;
                }
                
                p = 0;
                foreach (int i in DisplayColumnsStyle)
                {
                    // After the reorder, slot p goes to the p-th visible style.
                    oDataGrid.TableStyles[tableName].GridColumnStyles[i].Width = Convert.ToInt32(maxwidth[p]);
                    p++;
                }
                graphics.Dispose();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: l'eau
        /// becomes l''eau. Null comes back as null.
        /// </summary>
        public string SQLChangeQuote(string chaine)
        {
            if (chaine != null) return chaine.Replace("'", "''");
            else return chaine;
        }

        /// <summary>
        /// Sauvegarde dans setting.settings de l'affichage des parametres de la requete
        /// </summary>
        /// <param name="AfficheParam">bool affichage des parametres</param>
        public static void SaveAfficheParam(bool AfficheParam)
        {
            try
            {
                // Save writes the settings store after the assignment, so the value is kept for
                // later runs.
                Settings.Default.AfficheParam = AfficheParam;
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Mise à jour de la nouvelle version de REF avec l'ancienne.
        /// </summary>
        /// <param name="RepExe">Repertoire de l'application EXE</param>
        /// <param name="RepProfile">Repertoire de destination</param>
        public void CopierRefVersNouveauRepertoire(string RepExe, string RepProfile)
        {
            try
            {
                // Each of the four folders is handled the same way, and only when it exists under
                // RepExe: the destination copy is deleted with its contents, recreated empty, then
                // filled from the source. Deleting first means files that exist only in the old
                // destination do not survive. A folder missing from RepExe leaves its destination
                // folder as it was.
                if (Directory.Exists(RepExe + "\\ChainageFichier"))
                {
                    if (Directory.Exists(RepProfile + "\\ChainageFichier"))
                        Directory.Delete(RepProfile + "\\ChainageFichier", true);
                    Directory.CreateDirectory(RepProfile + "\\ChainageFichier");
                    ParamRepertoire.CopierVersRepertoire(RepExe + "\\ChainageFichier", RepProfile + "\\ChainageFichier");
                }
                if (Directory.Exists(RepExe + "\\Fontes"))
                {
                    if (Directory.Exists(RepProfile + "\\Fontes"))
                        Directory.Delete(RepProfile + "\\Fontes", true);
                    Directory.CreateDirectory(RepProfile + "\\Fontes");
                    ParamRepertoire.CopierVersRepertoire(RepExe + "\\Fontes", RepProfile + "\\Fontes");
                }
                if (Directory.Exists(RepExe + "\\Nomenclature"))
                {
                    if (Directory.Exists(RepProfile + "\\Nomenclature"))
                        Directory.Delete(RepProfile + "\\Nomenclature", true);
                    Directory.CreateDirectory(RepProfile + "\\Nomenclature");
                    ParamRepertoire.CopierVersRepertoire(RepExe + "\\Nomenclature", RepProfile + "\\Nomenclature");
                }
                if (Directory.Exists(RepExe + "\\V04"))
                {
                    if (Directory.Exists(RepProfile + "\\V04"))
                        Directory.Delete(RepProfile + "\\V04", true);
                    Directory.CreateDirectory(RepProfile + "\\V04");
                    ParamRepertoire.CopierVersRepertoire(RepExe + "\\V04", RepProfile + "\\V04");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Charger la nouvelle version de REF Fichsup
        /// </summary>
        /// <param name="obj">Objet a charger</param>
        /// <param name="sChRef">Nouvelle ref</param>
        /// <param name="DfltVwVal">Val column</param>
        /// <param name="DfltVwDisp">Disp Column</param>
        /// <param name="DfltVw">Order</param>
        public object LoadRefNewVersionFichSup(object obj, string sChRef, string sNomTable,string DfltVwVal, string DfltVwDisp, string DfltVw, bool bConcat )
        {
            try
            {
                // The reference table is read from an XML file into a DataSet. A null set, or no
                // table named sNomTable, throws, and the catch at the end turns that into a null
                // return.
                FormatChecker oFmt = new FormatChecker();
                DataSet DsRefer = oFmt.ReadXmlToDataset(sChRef);
                if (DsRefer == null)
                {
                    throw new NullReferenceException("DataSet vide.");
                }

                DataTable DtRef = DsRefer.Tables[sNomTable];
                if (DtRef == null)
                {
                    throw new NullReferenceException("Liste des finess non existante.");
                }
                // The sort is set on DefaultView. Combo boxes bound to the DataTable follow it,
                // because binding to a DataTable goes through its default view. The CheckedListBox
                // branch reads Rows directly and keeps the file order.
                if (DfltVw != null)
                    DtRef.DefaultView.Sort = DfltVw;

                // The added column is named by joining the two column names. It holds the value, a
                // point and a space, then the display text: VAL_FIC 01 with DIS_FIC Label gives
                // 01. Label in column VAL_FICDIS_FIC.
                if (bConcat)
                {
                    DataColumn IdColumn = new DataColumn(DfltVwVal + DfltVwDisp, Type.GetType("System.String"));

                    DtRef.Columns.Add(IdColumn);

                    foreach (DataRow row in DtRef.Rows)
                    {
                        row[DfltVwVal + DfltVwDisp] = row[DfltVwVal].ToString() + ". " + row[DfltVwDisp].ToString();
                    }
                }

                //Gestion obj Controles
                switch (obj.GetType().ToString())
                {
                    // Cases compare the full name of the exact runtime type, so a control derived
                    // from one of these types falls to the default case, and the method returns
                    // null.
                    case "System.Windows.Forms.ComboBox":
                        {
                            ComboBox Cbox = (ComboBox)obj;

                            // The member names given must be columns of DtRef, and DisplayMember
                            // switches to the joined column only when bConcat added it.
                            Cbox.DataSource = DtRef;
                            Cbox.ValueMember = DfltVwVal;
                            if (bConcat)
                            {
                                Cbox.DisplayMember = DfltVwVal + DfltVwDisp;
                            }
                            else
                            {
                                Cbox.DisplayMember = DfltVwDisp;
                            }


                            if (Cbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return Cbox;
                            }
                        }
                    case "QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox":
                        {
                            QUATEVIAComboBox Cbox = (QUATEVIAComboBox)obj;

                            Cbox.DataSource = DtRef;
                            Cbox.ValueMember = DfltVwVal;
                            if (bConcat)
                            {
                                Cbox.DisplayMember = DfltVwVal + DfltVwDisp;
                            }
                            else
                            {
                                Cbox.DisplayMember = DfltVwDisp;
                            }

                            if (Cbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return Cbox;
                            }
                        }
                    case "System.Windows.Forms.CheckedListBox":
                        {
                            CheckedListBox CLbox = (CheckedListBox)obj;


                            // Each item is the row's second field, then " - ", then its first
                            // field, taken in Rows order. For example, a row {A1, Label} gives
                            // "Label - A1". Items are appended, so any items already in the list
                            // stay.
                            for (int i = 0; i < DtRef.Rows.Count; i++)
                            {
                                CLbox.Items.Add(DtRef.Rows[i].ItemArray[1] + " - " + DtRef.Rows[i].ItemArray[0]);
                            }

                            if (CLbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return CLbox;
                            }
                        }
                    // For a DataTable argument only its type matters: the table just read is
                    // returned, not the object passed in.
                    case "System.Data.DataTable":
                        {
                            return DtRef;
                        }
                    default:
                        {
                            throw new Exception("UNDEFINED ");
                        }
                }
            }
            catch
            {
                // Any failure ends here, including a null obj, an unknown control type or a
                // missing table, and the caller gets null instead of an exception.
                return null;
            }
        }

        /// <summary>
        /// Charger la nouvelle version de REF Fichsup
        /// </summary>
        /// <param name="CbxCode">Combo a charger avec le code</param>
        /// <param name="CbxLibelle">Combo a charger avec le libelle</param>
        /// <param name="sRequete">Requete SQL</param>
        /// <param name="Code">Champ a charger dans la couche mpdele (Code)</param>
        /// <param name="Libelle">Champ a charger dans la couche modele (Description)</param>
        public void Load2ComboBox(ref QUATEVIAComboBox CbxCode, ref QUATEVIAComboBox CbxLibelle, string sRequete, string Code, string Libelle)
        {
            try
            {
                // The query runs on the shared AccesBD with its result named TABLE, and only the
                // first table of the result is used.
                DataSet DsRefer = _oAccesBD.doREQ_SEL_DS(sRequete, "TABLE");
                if (DsRefer == null)
                {
                    throw new NullReferenceException("DataSet vide.");
                }

                DataTable DtRef = DsRefer.Tables[0];
                if (DtRef == null)
                {
                    throw new NullReferenceException("Liste des finess non existante.");
                }

                //Gestion obj Controles
                CbxCode.Sorted = true;

                // Both combo boxes receive the same DataTable, so on one form they share one
                // currency manager: picking a code moves the label box to the same row, and the
                // reverse. ValueMember is Code for both.
                CbxCode.DataSource = DtRef;
                CbxCode.ValueMember = Code;
                CbxCode.DisplayMember = Code;

                CbxLibelle.DataSource = DtRef;
                CbxLibelle.ValueMember = CbxCode.ValueMember;
                CbxLibelle.DisplayMember = Libelle;
                
  
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Charger la nouvelle version de REF Fichsup
        /// </summary>
        /// <param name="obj">Objet a charger</param>
        /// <param name="sRequete">Requete SQL</param>
        /// <param name="Code">Champ a charger dans la couche mpdele (Code)</param>
        /// <param name="Libelle">Champ a charger dans la couche modele (Description)</param>
        public object LoadRefBDFichSup(object obj, string sRequete,string Code, string Libelle)
        {
            try
            {
                DataSet DsRefer = _oAccesBD.doREQ_SEL_DS(sRequete, "TABLE");
                if (DsRefer == null)
                {
                    throw new NullReferenceException("DataSet vide.");
                }

                DataTable DtRef = DsRefer.Tables[0];
                if (DtRef == null)
                {
                    throw new NullReferenceException("Liste des finess non existante.");
                }

                // A query whose text contains TABCODES keeps the order it returns; any other query
                // is sorted on Code through DefaultView, and the bound combo box follows that
                // sort. The text test is case-sensitive, and a null Code leaves the order
                // unchanged.
                if (sRequete.IndexOf("TABCODES") == -1)
                    if (Code != null)
                        DtRef.DefaultView.Sort = Code;

                //Gestion obj Controles
                switch (obj.GetType().ToString())
                {
                    // This loader handles only the custom combo box, CheckedListBox and DataTable;
                    // a standard ComboBox reaches the default case, and the method returns null.
                    case "QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox":
                        {
                            QUATEVIAComboBox Cbox = (QUATEVIAComboBox)obj;

                            Cbox.DataSource = DtRef;
                            Cbox.ValueMember = Code;
                            Cbox.DisplayMember = Libelle;

                            if (Cbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return Cbox;
                            }
                        }
                    case "System.Windows.Forms.CheckedListBox":
                        {
                            CheckedListBox CLbox = (CheckedListBox)obj;

                            for (int i = 0; i < DtRef.Rows.Count; i++)
                            {
                                CLbox.Items.Add(DtRef.Rows[i].ItemArray[1] + " - " + DtRef.Rows[i].ItemArray[0]);
                            }

                            if (CLbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return CLbox;
                            }
                        }
                    case "System.Data.DataTable":
                        {
                            return DtRef;
                        }
                    default:
                        {
                            throw new Exception("UNDEFINED ");
                        }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Runs the same steps as LoadRefBDFichSup, except that the combo box branch returns the
        /// bound DataTable instead of the control.
        /// </summary>
        public object LoadRefBDFichSupTest(object obj, string sRequete, string Code, string Libelle)
        {
            try
            {
                DataSet DsRefer = _oAccesBD.doREQ_SEL_DS(sRequete, "TABLE");
                if (DsRefer == null)
                {
                    throw new NullReferenceException("DataSet vide.");
                }

                DataTable DtRef = DsRefer.Tables[0];
                if (DtRef == null)
                {
                    throw new NullReferenceException("Liste des finess non existante.");
                }

                if (sRequete.IndexOf("TABCODES") == -1)
                    if (Code != null)
                        DtRef.DefaultView.Sort = Code;

                //Gestion obj Controles
                switch (obj.GetType().ToString())
                {
                    case "QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox":
                        {
                            QUATEVIAComboBox Cbox = (QUATEVIAComboBox)obj;

                            Cbox.DataSource = DtRef;
                            Cbox.ValueMember = Code;
                            Cbox.DisplayMember = Libelle;

                            if (Cbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return DtRef;
                            }
                        }
                    case "System.Windows.Forms.CheckedListBox":
                        {
                            CheckedListBox CLbox = (CheckedListBox)obj;

                            for (int i = 0; i < DtRef.Rows.Count; i++)
                            {
                                CLbox.Items.Add(DtRef.Rows[i].ItemArray[1] + " - " + DtRef.Rows[i].ItemArray[0]);
                            }

                            if (CLbox == null)
                            {
                                throw new NullReferenceException("FILLING COMBO BOX IS FAILED.");
                            }
                            else
                            {
                                return CLbox;
                            }
                        }
                    case "System.Data.DataTable":
                        {
                            return DtRef;
                        }
                    default:
                        {
                            throw new Exception("UNDEFINED ");
                        }
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Methode de chargement des listes val et dis des fichiers bdd base & stc
        /// </summary>
        /// <param name="NomCheckedListBox">objet control</param>
        /// <param name="bSTC">vrai si liste STC</param>
        public void ChargementLstFic(ref  CheckedListBox NomCheckedListBox, bool bSTC)
        {
            try
            {
                // Both paths are built from the executable folder and app settings, and bSTC
                // chooses which file is read.
                string sReqPathSTC = _PathApplication + ConfigurationManager.AppSettings["RefFicSTC"];
                string sReqPathBase = _PathApplication + ConfigurationManager.AppSettings["RefFic"];
                string sNomTable = "DIS_FIC";
                string DfltVwVal = "VAL_FIC";
                string DfltVwDisp = "DIS_FIC";
              

                //attention NomCheckedListBox est passe par reference
                if (!bSTC)
                    NomCheckedListBox = (CheckedListBox)LoadRefNewVersionFichSup(NomCheckedListBox, sReqPathBase, sNomTable, DfltVwVal,DfltVwDisp, null, false);
                else
                    NomCheckedListBox = (CheckedListBox)LoadRefNewVersionFichSup(NomCheckedListBox, sReqPathSTC, sNomTable, DfltVwVal,DfltVwDisp, null, false);

                // Ticks are applied after the items are loaded, since matching works on item text.
                // A null result from the loader surfaces as a NullReferenceException, raised
                // either by the tag step when tags are stored or by the check below; the caller's
                // variable is then null.
                ChargementValListe(ref NomCheckedListBox, bSTC);

                if (NomCheckedListBox == null)
                {
                    throw new NullReferenceException("Error while reading Reference!");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Methode de chargement des listes val et dis des fichiers bdd base & stc
        /// </summary>
        /// <param name="NomCheckedListBox">objet control</param>
        public void ChargementLstFicBHN(ref  CheckedListBox NomCheckedListBox)
        {
            try
            {
                string sReqPathBHN = _PathApplication + ConfigurationManager.AppSettings["RefFicBHN"];

                string sNomTable = "DIS_FIC";
                string DfltVwVal = "VAL_FIC";
                string DfltVwDisp = "DIS_FIC";

                //attention NomCheckedListBox est passe par reference
                NomCheckedListBox = (CheckedListBox)LoadRefNewVersionFichSup(NomCheckedListBox, sReqPathBHN, sNomTable, DfltVwVal, DfltVwDisp, null, false);

                // The fixed BHN tag list is applied after the items are loaded, because each tag
                // is matched against item text.
                ChargementValListeBHN(ref NomCheckedListBox);

                if (NomCheckedListBox == null)
                {
                    throw new NullReferenceException("Error while reading Reference!");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// chargement des checks ed la checkedlistbox base
        /// </summary>
        public void ChargementValListe(ref CheckedListBox NomCheckedListBox, bool bSTC)
        {
            try
            {
                string NomParam;
                if (!bSTC)
                    NomParam = "TAG_BASE";
                else
                    NomParam = "TAG_STC";

                // The stored value is the semicolon-separated string that SauvListFicCfg writes
                // under the same parameter name; an empty or null value leaves every item
                // unticked.
                string sListeFic = _oTrtBD.RechBDDParamByNom(NomParam);

                if ((sListeFic == "") || (sListeFic == null))
                    return;

                string[] sTab = sListeFic.Split(new char[] { ';' });

                foreach (string s in sTab)
                {
                    // FindString matches the start of the item text. A tag with no item gives -1
                    // and is skipped.
                    int iIndex = NomCheckedListBox.FindString(s);
                    if (iIndex != -1)
                        NomCheckedListBox.SetItemChecked(iIndex, true);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// chargement des checks ed la checkedlistbox base
        /// </summary>
        public void ChargementValListeBHN(ref CheckedListBox NomCheckedListBox)
        {
            try
            {
                // Each of these seven tags is expected to match the start of some item's text,
                // ignoring case. For a tag with no item, FindString returns -1, SetItemChecked
                // then throws ArgumentOutOfRangeException, and the catch rethrows it.
                string sCheckList = "RPS_TYP;RUM_TYP;ACTE_IMAGerIE;RUP_TYP;GHS_TYP;FAC_TYP;IDN_TYP";
                string[] sTab = sCheckList.Split(new char[] { ';' });

                foreach (string s in sTab)
                {
                    NomCheckedListBox.SetItemChecked(NomCheckedListBox.FindString(s), true);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Sauvegarde la valeur des fichiers  selectionne
        /// </summary>
        /// <param name="sList">liste des valeurs</param>
        /// <param name="bSTC">vrai si stc</param>
        public void SauvListFicCfg(string[] sList, bool bSTC)
        {
            
            try
            {
                string sListChamp = "";
                string NomParam;
                // Entries are joined with ';' and no trailing separator, so {A, B, C} gives A;B;C.
                // The separator is added only once the text is non-empty, so empty leading entries
                // vanish: {"", B} gives B, and an empty array gives an empty string.
                foreach (string s in sList)
                {
                    if (sListChamp != "")
                        sListChamp += ";";
                    sListChamp += s;
                }
                if (bSTC)
                    NomParam = "TAG_STC";
                else
                    NomParam = "TAG_BASE";
                            
                // The joined list is stored under TAG_STC or TAG_BASE, the names
                // ChargementValListe reads back and splits on ';'.
                _oTrtBD.CopieDataToBDD(_PathApplication, NomParam, sListChamp);

          
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Recherche Element sur le ficher de format revisi
        /// </summary>
        /// <param name="sFic">Ichier recherche</param>
        /// <param name="sNomRef">nom REF</param>
        /// <param name="sPKey">Primary Key Requete</param>
        public DataRow RechInfosFormat(string sFic, string sNomRef, string sNomTable, string sPKey)
        {
            try
            {
                FormatChecker oFmt = new FormatChecker();
                DataTable dtRef = oFmt.ReadXmlToDatatable(sNomRef, sNomTable);
                DataRow drRef;

                // Making sPKey the primary key lets Rows.Find look up sFic by exact key value. A
                // missing column, duplicate key values or an unknown sFic all end in the catch,
                // which returns null, so callers cannot tell these cases apart.
                dtRef.PrimaryKey = new DataColumn[] { dtRef.Columns[sPKey] };
                drRef = dtRef.Rows.Find(sFic);
                if (drRef == null)
                {
                    throw new NullReferenceException("Version du fichier '" + sFic + "' inconnue, veuillez vérifier toutes les versions");
                }

                return drRef;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Test Unicite des element entrée par l'utilisateur
        /// </summary>
        /// <param name="sListChampsUnique">Nom Champ en BDD</param>
        /// <param name="sListVal">valeurs saisies</param>
        public void TestUnicite(string[] sListChampsUnique, string[] sListVal, string sNomTable, string sNomTableCfg, string sCondition , string NumEnr)
        {
            try
            {
                // This check creates its own AccesBD instead of using the shared _oAccesBD.
                AccesBD oAccesBD = new AccesBD();
                string sRequete = "";

                if (sListChampsUnique.Length != sListVal.Length)
                {
                    throw new Exception("Erreur dans la construction de la requete");
                }

                // The query is built as text: every column of sNomTable, an optional INNER JOIN,
                // then sCondition. Because each field test is appended starting with " and ",
                // sCondition must supply any ON clause and a WHERE clause. Example: table T, no
                // join, sCondition " WHERE X=1", fields {A, B}, values {1, O'K} gives SELECT T.*
                // FROM T WHERE X=1 and A='1' and B='O''K'.
                sRequete = sRequete + "SELECT " + sNomTable + ".* FROM " + sNomTable;
                if (sNomTableCfg != null )
                    sRequete = sRequete + " INNER JOIN " + sNomTableCfg ;
               
                sRequete = sRequete + sCondition;

                for (int i = 0; i < sListChampsUnique.Length; i++)
                {
                    // A field named None is left out of the query, while its value keeps its
                    // position, so the two arrays stay aligned by index.
                    if (sListChampsUnique[i] != "None")
                        sRequete = sRequete + " and " + sListChampsUnique[i] + "='" + SQLChangeQuote(sListVal[i]) + "'";
                }
               
                
                DataTable DtEnr = oAccesBD.doREQ_SEL_DT(sRequete, sNomTable);
                string Msg;

                if (DtEnr == null)
                {
                    throw new NullReferenceException("Le DataTable de nom '" + sNomTable + "' est null.");
                }

                // No matching row means the values are unique. One row also passes when its
                // ENRCOMMENT text equals NumEnr, so the result must have an ENRCOMMENT column.
                // Otherwise the message depends first on whether the first value is None, then on
                // the table name.
                if (DtEnr.Rows.Count == 1 )
                {
                    if (DtEnr.Rows[0]["ENRCOMMENT"].ToString() != NumEnr)
                    {
                        if (sListVal[0] == "None" )
                        {
                            Msg = "veuillez saisir les valeurs uniques (RUM, RSS, RPS ou Acte) ou bien modifier une information du fichier afin d'obtenir un code unique de contrôle";

                            throw new Exception(Msg);
                        }
                        else if (sNomTable == "MCO_RUM")
                        {
                            Msg = "Veuillez modifier le N°RUM car il correspond a un RUM déjà enregistré pour ce RSS, ou bien résaisir le N°RUM corretement";

                            throw new Exception(Msg);
                        }
                        else
                        {
                            Msg = "Veuillez modifier le RSS car il correspond a un RSS déjà enregistré pour cet ETB dans la BDD, ou bien résaisir le N°RSS correctement";
                            throw new Exception(Msg);
                        }
                    }
                }
                else if (DtEnr.Rows.Count > 1)
                {
                    // More than one matching row is refused whatever NumEnr holds.
                    throw new Exception("votre enrregistrement renvoi sur plusieurs elements dans la BDD, controlez votre saisie et vider votre cache");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Controle de chque enr lors de la saisie
        /// </summary>
        /// <param name="Enr"> enreg</param>
        public void SaisieValide(string Dir, string Enr)
        {
            try
            {
                // The format description path is the executable folder followed by the FmtXMLSTB
                // setting; Dir goes only to the checker's constructor.
                string sRepFmt = _PathApplication + ConfigurationManager.AppSettings["FmtXMLSTB"];

                CCtrlFmtFicSep oCtrlFmt = new CCtrlFmtFicSep(Dir);
                // A record that fails the check raises an exception carrying the checker's MsgErr
                // text, so callers show the checker's own explanation.
                if (!oCtrlFmt.ValidFmtEnr(Enr, sRepFmt))
                    throw new Exception(oCtrlFmt.MsgErr);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Formatage des montants 
        /// </summary>
        /// <param name="sMontant">chaine de caract a formater</param>
        /// <returns>montant formate</returns>
        public string Montant(string sMontant)
        {
            try
            {
                string sRetour;
                // Turns decimal text into an implied-decimal form with at least two decimals by
                // removing the point: 12.5 gives 1250, and 12.05 gives 1205. Extra decimals are
                // kept, so 12.345 gives 12345. Both 0 and an empty string give 0; null makes
                // ToString throw, and the catch returns an empty string.
                if (sMontant == "0" || sMontant == "")
                    sRetour = "0";
                else
                {
                    sRetour = sMontant.ToString();
                    int iPosition = sRetour.IndexOf(".");
                    if (iPosition != -1)
                    {
                        sRetour = sMontant.Substring(0, iPosition);
                        sRetour += sMontant.Substring(iPosition + 1, sMontant.Length - 1 - iPosition).PadRight(2, '0');
                    }
                    else
                    {
                        // Without a point the text gets "00" appended, so "12" gives "1200".
                        sRetour += "00";
                    }
                }
                return sRetour;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Formatage des montants 
        /// </summary>
        /// <param name="sMontant">chaine de caract a formater</param>
        /// <returns>montant formate</returns>
        public string Montant(string sMontant, int NbAVirgule)
        {
            try
            {
                // Same conversion with NbAVirgule decimals, padded but never cut: 1.2 with 3 gives
                // 1200, and 7 with 3 gives 7000.
                string sRetour;
                if (sMontant == "0" || sMontant == "")
                    sRetour = "0";
                else
                {
                    sRetour = sMontant.ToString();
                    int iPosition = sRetour.IndexOf(".");
                    if (iPosition != -1)
                    {
                        sRetour = sMontant.Substring(0, iPosition);
                        sRetour += sMontant.Substring(iPosition + 1, sMontant.Length - 1 - iPosition).PadRight(NbAVirgule, '0');
                    }
                    else
                    {
                        for (int i = 0; i < NbAVirgule; i++)
                            sRetour += "0";
                    }
                }
                return sRetour;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Formatage des montants 
        /// </summary>
        /// <param name="sMontant">chaine de caract a photmater</param>
        /// <returns>montant formate</returns>
        public string MaskMontant(string sMontant)
        {
            // Reverses Montant by placing a point before the last two characters: 1250 gives
            // 12.50, and 05 gives .05. Text shorter than two characters makes Substring throw, and
            // the input comes back unchanged, so 5 stays 5; null comes back as null.
            try
            {
                string sRetour;
                if (sMontant == "0")
                    sRetour = "0";
                else
                {                    
                    sRetour = sMontant.Substring(0,sMontant.Length - 2);
                    sRetour = sRetour + "." + sMontant.Substring(sMontant.Length - 2,2);
                       
                }
                return sRetour;
            }
            catch
            {
                return sMontant;
            }
        }

        /// <summary>
        /// Formatage des montants 
        /// </summary>
        /// <param name="sMontant">chaine de caract a photmater</param>
        /// <returns>montant formate</returns>
        public string MaskMontant(string sMontant, int NbAVirgule)
        {
            // Same with NbAVirgule digits after the point: 12500 with 3 gives 12.500, and input
            // shorter than NbAVirgule comes back unchanged.
            try
            {
                string sRetour;
                if (sMontant == "0")
                    sRetour = "0";
                else
                {                    
                    sRetour = sMontant.Substring(0,sMontant.Length - NbAVirgule);
                    sRetour = sRetour + "." + sMontant.Substring(sMontant.Length - NbAVirgule,NbAVirgule);
                       
                }
                return sRetour;
            }
            catch
            {
                return sMontant;
            }
        }

        /// <summary>
        /// Controle de saisie sur un montant control
        /// </summary>
        /// <param name="QUATEVIATextbox">montant saisie</param>
        /// <param name="e">evenement</param>
        public void Montant_KeyPress(QUATEVIATextbox QUATEVIATextbox, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // A typed comma is re-sent as a point through SendKeys. The comma itself is then
                // marked handled by the digit test below, so one point is inserted.
                if (e.KeyChar == ',')
                    System.Windows.Forms.SendKeys.Send(".");

                // A point is refused in an empty box or once the text already holds a point after
                // its first character.
                if ((e.KeyChar == '.') && ((QUATEVIATextbox.Text.IndexOf(".") > 0) || (QUATEVIATextbox.Text == "")))
                    e.Handled = true;

                // Only digits, backspace (8) and point get through.
                if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != '.')
                    e.Handled = true;

                // Enter has already been marked handled by the test above. Sending Tab moves the
                // focus to the next control, so Enter acts like Tab.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    System.Windows.Forms.SendKeys.Send("{TAB}");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Controle de saisie sur un montant control
        /// </summary>
        /// <param name="QUATEVIATextbox">montant saisie</param>
        public void MontantIsValid(QUATEVIATextbox QUATEVIATextbox)
        {
            try
            {
                // Counts the characters after the first point. More than two shows a warning and
                // puts the focus back in the box, but the text stays as typed: 12.5 passes, 12.345
                // warns, and text without a point is not checked.
                int iPosition = QUATEVIATextbox.Text.IndexOf(".");
                if (iPosition != -1)
                {
                    if (QUATEVIATextbox.Text.Substring(iPosition + 1, QUATEVIATextbox.Text.Length - 1 - iPosition).Length > 2)
                    {
                        MessageBox.Show("Format du montant incorrect, 2 décimales attendus", "Contrôle de saisie", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        QUATEVIATextbox.Select();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Controle de saisie sur un montant control
        /// </summary>
        /// <param name="QUATEVIATextbox">montant saisie</param>
        /// <param name="NbAVirgule">nombre de decimales</param>
        public void MontantIsValid(QUATEVIATextbox QUATEVIATextbox, int NbAVirgule)
        {
            try
            {
                // The message ends with one zero for each expected decimal, so NbAVirgule 3 shows
                // "Format du montant incorrect, 000"; with 3, 1.2345 warns and 1.234 passes.
                string NbZero = "";
                int iPosition = QUATEVIATextbox.Text.IndexOf(".");
                if (iPosition != -1)
                {
                    if (QUATEVIATextbox.Text.Substring(iPosition + 1, QUATEVIATextbox.Text.Length - 1 - iPosition).Length > NbAVirgule)
                    {
                        for (int i = 0; i < NbAVirgule; i++)
                            NbZero += "0";
                        MessageBox.Show("Format du montant incorrect, " + NbZero, "Contrôle de saisie", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        QUATEVIATextbox.Select();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Controle de saisie sur un Number control
        /// </summary>
        /// <param name="e">evenement</param>
        public void Number_KeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // char.IsNumber accepts any Unicode number character, such as ² or ½, not only 0
                // to 9; apart from backspace, every other key is dropped.
                if (!char.IsNumber(e.KeyChar) && e.KeyChar != (char)Keys.Back)
                    e.Handled = true;

                // Enter has just been marked handled, and the Tab sent here moves the focus on.
                if (e.KeyChar == (char)Keys.Enter)
                {
                    System.Windows.Forms.SendKeys.Send("{TAB}");
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
