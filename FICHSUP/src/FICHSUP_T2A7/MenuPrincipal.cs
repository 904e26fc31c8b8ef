/*
 * Runs as the application's MDI main window. The constructor builds the menu and may open the
 * working-folder form. It then prepares the database through the access objects held by Util: it
 * loads references, imports a reference CSV, recreates a diagnostic table and creates several work
 * tables when they are absent. On Load the title is set from the configuration file, and a check
 * value computed over fourteen application files is compared with the last line of a signature
 * file; the application exits when they differ, otherwise rights are applied. Menu visibility
 * follows the database parameters TYPE_FICHIER and MENUS_STC, and most menu items open a new
 * non-modal child form under this window.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.SqlClient;
using QUATEVIA.API.PP.UTILS.BD;
using System.Text;
using System.IO;
using FICHSUP_T2A7.Classe;
using FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP;
using Quatevia.Outils.ParamRep;
using System.Data;

namespace FICHSUP_T2A7
{
    /// <summary>
    /// Description r鴑ižque de MenuPrincipal.
    /// </summary>
    public class MenuPrincipal : System.Windows.Forms.Form
	{
		#region Ddclarations
		//rference sur le menu par menu principal
		private System.Windows.Forms.MainMenu mnuMenuPrincipal;
		//rference sur le menu par menu item
		private System.Windows.Forms.MenuItem mnuSeparateur;
        private System.Windows.Forms.MenuItem mnuQuitter;
        private System.Windows.Forms.MenuItem mnuFenetre;
        private System.Windows.Forms.MenuItem mnuCascade;
        private System.Windows.Forms.MenuItem mnuMosaiqueH;
		private System.Windows.Forms.MenuItem mnuMosaiqueV;
		private System.Windows.Forms.MenuItem mnuTout_FERMER;
        private System.Windows.Forms.MenuItem mnuAide;
        private System.Windows.Forms.MenuItem mnuApropos;
        private System.Windows.Forms.MenuItem mnuFichier;
        private System.Windows.Forms.MenuItem mnuParametre;
        private System.Windows.Forms.MenuItem mnuAideUtilisateur;
        public System.Data.DataSet Records;

        public QUATEVIADesign.Export _Export;

        /// <summary>
        /// Public top-level STC menu; GererMenus shows it only when the TYPE_FICHIER parameter is
        /// not PMSI, and GererMenusSTC then chooses which of its eight items are visible.
        /// </summary>
        public System.Windows.Forms.MenuItem FichSTC;
		#endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuItem mnuImportExport;
        private System.Windows.Forms.MenuItem mnuImporterFichier;
        private System.Windows.Forms.MenuItem mnuExportFichier;
        /// <summary>
        /// Taken from the Util instance in the constructor; used to read parameters by name for
        /// menu selection and to run the rights requests at load.
        /// </summary>
        private FICHSUP.BDD.DatabaseProcessor _oTrtBD;
        /// <summary>
        /// Also taken from Util; runs every DDL and data statement of the startup sequence and the
        /// reference CSV import.
        /// </summary>
        private QUATEVIA.API.PP.UTILS.BD.AccesBD _oAccesBD;
        private System.Windows.Forms.MenuItem mnuDocumentation;
        private System.Windows.Forms.MenuItem mnuDocumentation2;
        private System.Windows.Forms.MenuItem mnuRepertoire;
        private System.Windows.Forms.MenuItem mnuExporterParam;
        private System.Windows.Forms.MenuItem mnuImporterParam;
        private System.Windows.Forms.MenuItem mnuDocumentation1;
        private System.Windows.Forms.MenuItem mnuStat_Lac;
        private System.Windows.Forms.MenuItem mnuStc_BphNbAct;
        private System.Windows.Forms.MenuItem mnuStc_BphProd;
        private System.Windows.Forms.MenuItem mnuStc_BphConso;
        private System.Windows.Forms.MenuItem mnuStc_ConsExtSpec;
        private System.Windows.Forms.MenuItem mnuFichElecFiness;
        private System.Windows.Forms.MenuItem mnuFiness_BphNbAct;
        private System.Windows.Forms.MenuItem mnuFiness_BphProd;
        private System.Windows.Forms.MenuItem mnuFiness_BphConso;
        private System.Windows.Forms.MenuItem mnuStc_PPCO;
		private System.Windows.Forms.MenuItem mnuStat_Smur;
		private System.Windows.Forms.MenuItem mnuStat_PPCO;
		private System.Windows.Forms.MenuItem mnuStc_Usmp;

		/// <summary>
		/// Null until the constructor creates it after the working-folder check; SignaturePath, the
		/// load sequence and the help, about and documentation handlers all read paths from it, so
		/// they fail if construction stopped before it was set.
		/// </summary>
		private Util _oUtil=null;
		/// <summary>
		/// Holds the last path built by SignaturePath; rewritten on every read of the property.
		/// </summary>
		private string _sFicSig;
		/// <summary>
		/// Rebuilt on each read from the application folder plus the FicSig setting; the file must
		/// exist, otherwise an exception carrying the FicSigErreur text followed by the path is
		/// thrown and reaches the Load handler's message box.
		/// </summary>
		public string SignaturePath
		{
			get
			{
				_sFicSig=_oUtil._PathApplication+Properties.Settings.Default.FicSig;
				if (!File.Exists(_sFicSig))
					throw new Exception(Properties.Settings.Default.FicSigErreur + _sFicSig);
				return _sFicSig;
			}
		}
		/// <summary>
		/// Constructeur
		/// </summary>
		public MenuPrincipal()
		{
            // components is cleared before InitializeComponent, which creates the container that
            // Dispose later releases.
            components = null;
            try
            {
                //V2
                InitializeComponent();

                // InitializeComponent must run first, because the working-folder form opened below
                // is made an MDI child of this window, which needs IsMdiContainer already set.
                // That form opens when the working-folder setting is empty, when the AfficheParam
                // setting asks for it, or when the folder or any of its five subfolders
                // (FichierAImporter, FichiersGeneres, Reference, ResultatETL, Temp) is missing.
                if (Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail == string.Empty || (Properties.Settings.Default.AfficheParam) 
                    || !Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail) || !Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + @"\FichierAImporter")
                    || !Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + @"\FichiersGeneres") || !Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + @"\Reference")
                    || !Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + @"\ResultatETL")
                    || !Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail + @"\Temp"))
                {
                    // The form is shown non-modally, so the constructor goes on with the rest of
                    // the setup at once instead of waiting for the user to confirm a folder.
                    mnuRepertoire_Click(this, null);
                }

                // Util supplies the paths, connection string, version and database objects used
                // below; the two access fields point at the objects it holds.
                _oUtil = new Util();
                Records = new DataSet();

                _oAccesBD = _oUtil._oAccesBD;
                _oTrtBD = _oUtil._oTrtBD;

                // 17/02/2012 Sauvegarde dans la Conf de la version en Cours
                Properties.Settings.Default.Version = _oUtil._Version;
                // The current version is saved here; the catch at the end clears and saves it
                // again if any setup step throws, so a saved version is left only after a startup
                // that got past every step.
                Properties.Settings.Default.Save();


                //vrification du fichier param
                if (!Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail))
                    if (Directory.Exists(Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\EH.T2A-Finess-PMSI"))//GESTION CENTRALISE
                        ;
                // Runs before LoadRefs and the BM.ref.csv import, which both read from the
                // repReference subfolder of the working application path.
                _oUtil.CopierRefVersNouveauRepertoire(_oUtil._PathApplication, _oUtil._PathWorkApp);

                //V2
                QUATEVIA.API.FICHSUP.RefFichSup oRefFichSup = new QUATEVIA.API.FICHSUP.RefFichSup();
                // The reference loader gets the same connection string as Util and the working
                // reference folder; LoadRefs must follow both assignments.
                oRefFichSup.ConnectionString = _oUtil._ConnectionString;
                oRefFichSup.ReferencesDir = _oUtil._PathWorkApp + System.Configuration.ConfigurationManager.AppSettings["repReference"];
                oRefFichSup.LoadRefs();
                

                // Imports BM.ref.csv from the working reference folder into T2A_BM.
                sSvgTable(_oUtil._PathWorkApp + System.Configuration.ConfigurationManager.AppSettings["repReference"] + @"\BM.ref.csv");

                // The drop is unconditional, so the conditional create below builds a fresh, empty
                // DIAGNOSTIC on each start and the table holds only rows of the current run, the
                // first being the start marker inserted next. The catalog queried depends on the
                // BaseType app setting: sys.tables for SQLServer, all_tables for any other value.
                _oAccesBD.doREQ_ACT("Drop TABLE DIAGNOSTIC;");

                //Cr?ation de la table Diagnostic si n'excite pas
                if (System.Configuration.ConfigurationManager.AppSettings["BaseType"] == "SQLServer")
                    _oAccesBD.doREQ_ACT("IF NOT EXISTS (SELECT *  FROM sys.tables  WHERE name = 'DIAGNOSTIC') CREATE TABLE [dbo].DIAGNOSTIC " +
                            "(lib VARCHAR(200), nbdos int)");
                else
                    _oAccesBD.doREQ_ACT("IF NOT EXISTS (SELECT *  FROM all_tables  WHERE table_name = 'DIAGNOSTIC') CREATE TABLE DIAGNOSTIC " +
                            "(lib VARCHAR(200), nbdos int)");

                // Only lib is given, so nbdos stays null for this marker row.
                _oAccesBD.doREQ_ACT("INSERT INTO DIAGNOSTIC (lib) VALUES ('*** D?but du processus.');");

                // WHERE 1=2 is never true, so the select part returns no rows from
                // Transfert5Alpha; the statement is the NewReqBD setting text followed by that
                // empty query.
                _oAccesBD.doREQ_ACT(Properties.Settings.Default.NewReqBD + "  select line,CONVERT(VDEC10, quelmot,10) amotif,CONVERT(VDEC4, typemot,10) asmr from Transfert5Alpha WHERE 1=2");

                // The table name comes from the BasePmsiFiness setting; SELECT INTO with WHERE 1=2
                // copies the columns of ENTETE_RUM but no rows.
                if (!_oAccesBD.do_REQ_TableExiste(Properties.Settings.Default.BasePmsiFiness))
                {
                    _oAccesBD.doREQ_ACT("select * into " + Properties.Settings.Default.BasePmsiFiness + " from ENTETE_RUM where 1=2 ");
				}
                // Creation and both inserts happen only when T2A_BPHN is absent, so the table is
                // filled once from Transfert5Alpha and later starts keep whatever rows it already
                // holds.
                if (!_oAccesBD.do_REQ_TableExiste("T2A_BPHN"))
                {
                    _oAccesBD.doREQ_ACT("CREATE TABLE T2A_BPHN(etablissement varchar(12),finess varchar(9),cle_finess char(1),annee char(4),anonyme varchar(2),sequence varchar(2),type_enreg varchar(2),c_phn varchar(9),Mt varchar(10),NBACT varchar(11) )");
                    // Inserts without a column list map by position: fa, P, c, ea, aaaa and bb
                    // fill etablissement through sequence, type_enreg gets a constant, then Hphn,
                    // Mphn and Nbact fill c_phn, Mt and NBACT, for each line that has an hphn
                    // value.
                    _oAccesBD.doREQ_ACT("INSERT INTO T2A_BPHN select fa,P,c,ea,aaaa,bb,01,Hphn,Mphn,Nbact from Transfert5Alpha where hphn is not null");
                    // Adds one aggregated row per P, c, ea, aaaa, bb and fa group among the
                    // filtered lines, with constant code and amount and NBACT set to the group's
                    // summed nbact; for example three matching lines with nbact 2, 1 and 4 in one
                    // group give a single row with 7.
                    _oAccesBD.doREQ_ACT("INSERT INTO T2A_BPHN select fa,P,c,ea,aaaa,bb,01,'2281','0.92',sum(nbact) from Transfert5Alpha where (substr(hphn, 1,3)=2) and (M1='M00' or M2='M00') and asmr='7682' group by P,c,ea,aaaa,bb,fa");
                }

                // Like T2A_BPHN, T2A_UF is filled only when it is created.
                if (!_oAccesBD.do_REQ_TableExiste("T2A_UF"))
                {
					_oAccesBD.doREQ_ACT("CREATE TABLE [dbo].[T2A_UF]([etablissement] [varchar](12) NULL,[finess] [varchar](9) NULL, [cle_finess] [char](1) NULL,[annee] [char](4) NULL,[anonyme] [varchar](35) NULL,[sequence] [varchar](4) NULL,[type_enreg] [varchar](2) NULL,[UM] [char](6) NULL,[DateSejHosp] [char](8) NULL,[Journees] [char](2) NULL,[Entrees] [char](1) NOT NULL)");
					// Positional insert from Transfert4Alpha: after the identifying columns, UM,
					// DDSU, US and Entree fill UM, DateSejHosp, Journees and Entrees.
					_oAccesBD.doREQ_ACT("INSERT INTO T2A_UF select fa,P,c,ea,aaaa,bb,1,UM,DDSU,US,Entree from Transfert4Alpha");
					// Rows whose UM is not among the t2a codes of T2A_activitescodables for the
					// single year written in the query are then removed.
					_oAccesBD.doREQ_ACT("delete from T2A_UF where UM NOT IN (select t2a from T2A_activitescodables where annee=2012)");
                }
			
                // T2A_CCAM and the tables below are created empty when missing; nothing in this
                // startup fills them.
                if (!_oAccesBD.do_REQ_TableExiste("T2A_CCAM"))
                {
                    _oAccesBD.doREQ_ACT("CREATE TABLE [dbo].[T2A_CCAM]([etablissement] [varchar](12) NULL,[finess] [varchar](9) NULL,[cle_finess] [char](1) NULL,[annee] [char](4) NULL,[anonyme] [varchar](35) NOT NULL,[sequence] [varchar](4) NULL,[type_enreg] [varchar](2) NOT NULL,[CC_acte] [varchar](7) NOT NULL,[CC_phase] [varchar](1) NOT NULL,[CC_activ] [varchar](1) NOT NULL,[CC_extens] [varchar](2) NOT NULL,[CC_msurante] [varchar](3) NULL)");
				}

                // Rows inserted into test get IDK from the identity seed, starting at 1 and rising
                // by 1.
                if (!_oAccesBD.do_REQ_TableExiste("test"))
                {
					// L'ordre des champs passs en paramtres est capital
					_oAccesBD.doREQ_ACT(@"CREATE TABLE [test]([IDK] [int] IDENTITY(1,1) NOT NULL,[FA] [varchar](9) NULL,[P] [varchar](1) NULL,[c] [varchar](1) NULL,[t] [varchar](1) NULL,[ea] [varchar](4) NULL,[aaaa] [varchar](4) NULL,[bb] [varchar](4) NULL,[l01] [varchar](38) NULL,[l02] [varchar](20) NULL,[l03] [varchar](30) NULL,[l04] [varchar](20) NULL,[l05] [varchar](30) NULL,[l06] [varchar](4) NULL,[l07] [varchar](4) NULL,[l08] [varchar](4) NULL,[l09] [varchar](1) NULL,[l10] [varchar](9) NULL,[l11] [varchar](35) NULL,[l12] [varchar](35) NULL,[l13] [varchar](35) NULL,[l14] [varchar](8) NULL,[l15] [varchar](8) NULL,[l16] [varchar](1) NULL,[l17] [varchar](9) NULL,[l18] [varchar](4) NULL,[l19] [varchar](4) NULL,[l20] [varchar](1) NULL,[l21] [varchar](1) NULL,[l22] [varchar](6) NULL,[l23] [varchar](2) NULL,[l24] [varchar](1) NULL,[l25] [varchar](1) NULL,[l26] [varchar](2) NULL,[l27] [varchar](1) NULL,[l28] [varchar](2) NULL,[l29] [varchar](1) NULL,[m01] [varchar](2) NULL,[m02] [varchar](2) NULL,[m03] [varchar](1) NULL,[l30] [varchar](4) NULL,[l31] [varchar](1) NULL,[l32] [varchar](1) NULL,[l33] [varchar](1) NULL,[l34] [varchar](1) NULL,[l35] [varchar](1) NULL,[l36] [varchar](1) NULL,[l37] [varchar](1) NULL,[l38] [varchar](1) NULL,[l39] [varchar](1) NULL,[l40] [varchar](1) NULL,[m04] [varchar](5) NULL,[l41] [varchar](1) NULL,[l42] [varchar](2) NULL,[l43] [varchar](1) NULL,[l44] [varchar](1) NULL,[l45] [varchar](2) NULL,[l46] [varchar](1) NULL,[l47] [varchar](1) NULL,[l48] [varchar](1) NULL,[l49] [varchar](1) NULL,[l50] [varchar](1) NULL,[l51] [varchar](4) NULL,[l52] [varchar](1) NULL,[l53] [varchar](1) NULL,[l54] [varchar](1) NULL,[l55] [varchar](1) NULL,[l56] [varchar](1) NULL,[l57] [varchar](1) NULL,[l58] [varchar](1) NULL,[l59] [varchar](1) NULL,[l60] [varchar](1) NULL,[l61] [varchar](4) NULL,[l62] [varchar](1) NULL,[l63] [varchar](1) NULL,[l64] [varchar](1) NULL,[l65] [varchar](1) NULL,[l66] [varchar](1) NULL,[l67] [varchar](1) NULL,[l68] [varchar](1) NULL,[l69] [varchar](1) NULL,[l70] [varchar](1) NULL,[l71] [varchar](1) NULL,[m05] [varchar](2) NULL,[l72] [varchar](2) NULL,[l73] [varchar](2) NULL,[l74] [varchar](2) NULL,[l75] [varchar](2) NULL,[l76] [varchar](1) NULL,[l77] [varchar](1) NULL,[l78] [varchar](1) NULL,[l79] [varchar](1) NULL,[l80] [varchar](1) NULL,[l81] [varchar](1) NULL,[l82] [varchar](1) NULL,[l83] [varchar](1) NULL,[l84] [varchar](1) NULL,[l85] [varchar](1) NULL,[l86] [varchar](1) NULL,[l87] [varchar](1) NULL,[l88] [varchar](1) NULL,[l89] [varchar](2) NULL,[l90] [varchar](1) NULL,[l91] [varchar](1) NULL,[l92] [varchar](1) NULL,[l93] [varchar](1) NULL,[l94] [varchar](1) NULL,[JUMP] [varchar](2) NULL,[FUSION] [varchar](1) NULL)");
				}

				// Created empty when missing; GererMenusSTC ties the T2A_RefBase token of
				// MENUS_STC to the USMP item.
				if (!_oAccesBD.do_REQ_TableExiste("T2A_RefBase"))
				{
					_oAccesBD.doREQ_ACT(@"CREATE TABLE [T2A_RefBase](
														[anr] [varchar](4) NULL,
														[finess] [varchar](9) NULL,
														[comment] [varchar](20) NULL,
														[libelle] [varchar](50) NULL,
														[champ] [varchar](4) NULL,
														[type] [varchar](4) NULL,
														[longmin] [smallint] NULL,
														[longmax] [smallint] NULL,
														[valpred] [varchar](3) NULL,
														[typcalc] [varchar](10) NULL,
														[formul] [varchar](10) NULL
													) ON [PRIMARY]");
				}

                // Runs last because it reads TYPE_FICHIER through _oTrtBD, which is only set
                // above.
                GererMenus();
            }
            catch (Exception ex)
            {
                // Any startup failure is shown and swallowed, so the window still opens;
                // GererMenus may not have run, leaving every menu visible as the designer built
                // it, and if _oUtil was never set the Load handler then reports its own error.
                MessageBox.Show(ex.Message);
                Properties.Settings.Default.Version = "";
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Writes a temporary ddlmetier.sql in the folder of sNomFichier, imports sNomFichier into
        /// T2A_BM, and always deletes the script in finally, even when the import fails.
        /// </summary>
        private void sSvgTable(string sNomFichier)
        {
            // The script is written in the same folder as the CSV; File.Delete does nothing when
            // no earlier copy exists.
            FileInfo oInfoFichier = new FileInfo(sNomFichier); string path = oInfoFichier.DirectoryName;
            File.Delete(path + @"\ddlmetier.sql");
            // Encoding.Default writes with the system's ANSI code page.
            StreamWriter oEcrivain = new StreamWriter(path + @"\ddlmetier.sql", false, Encoding.Default);
            try
            {
                try
                {
                    oEcrivain.WriteLine();
                    // FichierRef is used as a composite format string with the CSV file name as
                    // its argument, so a {0} in the setting receives BM.ref.csv.
                    oEcrivain.WriteLine(Properties.Settings.Default.FichierRef, oInfoFichier.Name);
                    oEcrivain.WriteLine("");
                    oEcrivain.WriteLine("ALTER TABLE T2A_BM ALTER COLUMN LIBELLE NVARCHAR(255) NULL");
                    oEcrivain.WriteLine("DELETE FROM T2A_BM WHERE CODE='44' AND LIBELLE ='Prmatur pour le groupage'");
                    oEcrivain.WriteLine("UPDATE T2A_BM SET LIBELLE ='Dure de sjour' WHERE CODE='11' AND LIBELLE ='Dure de sjouur'");
                    oEcrivain.WriteLine("UPDATE T2A_BM SET pos=196 WHERE code = '43' and nomvar='PROGENETIQUE' ");
                    oEcrivain.WriteLine("UPDATE T2A_BM SET nomvar='END WHERETRIEE' WHERE code = '43' and nomvar='GHPRUDENTIELLE' ");
                    oEcrivain.WriteLine("UPDATE T2A_BM SET nomvar='END WHERETRIEE' WHERE code = '44' and nomvar='Ghpsupexb' ");
                    oEcrivain.WriteLine("UPDATE T2A_BM SET dp =\'99\' WHERE code = '53' and nomvar='CH81_7' ");
                    oEcrivain.WriteLine("UPDATE T2A_BM SET testcohref ='C402000201201201 or C2A000201201201 or C2B000202201201' WHERE code = '53' and nomvar='CH81_7' and nomvar='CH81_7' ");
                    // The writer is closed before the import and again in finally; closing a
                    // StreamWriter a second time has no effect.
                    oEcrivain.Close();
                    // The CSV is imported into T2A_BM with 1 as the third argument; an exception
                    // here still passes through the finally, which removes the script.
                    _oAccesBD.ImporterFichier(sNomFichier, "T2A_BM", 1);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            finally
            {
                if (oEcrivain != null)
                    oEcrivain.Close();
                // The script is deleted whether or not the import succeeded.
                File.Delete(path + @"\ddlmetier.sql");
            }
        }

        /// <summary>
        /// Builds the form without InitializeComponent or any startup work: no menu, no Util and no
        /// database access; the parameter is not read.
        /// </summary>
        public MenuPrincipal(string tt)
        {
            components = null;
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread, for example for the
        /// folder and file dialogs used by the parameter menu items.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The constructor, and with it the whole database setup, runs before the message loop
            // starts; Load runs when the window is first shown.
            Application.Run(new MenuPrincipal());
        }

        /// <summary>
        /// The three layout handlers arrange open child windows; the Fenêtre menu also lists those
        /// windows because its MdiList is set.
        /// </summary>
        private void mnuCascade_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.Cascade);
        }

        private void mnuMosaiqueH_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        private void mnuMosaiqueV_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        private void mnuTout_FERMER_Click(object sender, System.EventArgs e)
        {
            // MdiChildren returns a new array on each read, so the loop re-reads it after every
            // close and stops when none remain.
            while (MdiChildren.Length != 0)
                MdiChildren[0].Close();
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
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

        /// <summary>
        /// Designer-built menu tree with seven top-level menus; the FINESS and STC submenus wire
        /// their BPHN and PPCO items to the same handlers, so either menu opens the same forms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuPrincipal));
            this.mnuMenuPrincipal = new System.Windows.Forms.MainMenu(this.components);
            this.mnuFichier = new System.Windows.Forms.MenuItem();
            this.mnuParametre = new System.Windows.Forms.MenuItem();
            this.mnuRepertoire = new System.Windows.Forms.MenuItem();
            this.mnuExporterParam = new System.Windows.Forms.MenuItem();
            this.mnuImporterParam = new System.Windows.Forms.MenuItem();
            this.mnuSeparateur = new System.Windows.Forms.MenuItem();
            this.mnuQuitter = new System.Windows.Forms.MenuItem();
            this.mnuFichElecFiness = new System.Windows.Forms.MenuItem();
            this.mnuFiness_BphNbAct = new System.Windows.Forms.MenuItem();
            this.mnuFiness_BphProd = new System.Windows.Forms.MenuItem();
            this.mnuFiness_BphConso = new System.Windows.Forms.MenuItem();
            this.mnuStat_PPCO = new System.Windows.Forms.MenuItem();
            this.FichSTC = new System.Windows.Forms.MenuItem();
            this.mnuStc_BphNbAct = new System.Windows.Forms.MenuItem();
            this.mnuStc_BphProd = new System.Windows.Forms.MenuItem();
            this.mnuStc_BphConso = new System.Windows.Forms.MenuItem();
            this.mnuStat_Lac = new System.Windows.Forms.MenuItem();
            this.mnuStc_ConsExtSpec = new System.Windows.Forms.MenuItem();
            this.mnuStc_PPCO = new System.Windows.Forms.MenuItem();
            this.mnuStat_Smur = new System.Windows.Forms.MenuItem();
            this.mnuStc_Usmp = new System.Windows.Forms.MenuItem();
            this.mnuImportExport = new System.Windows.Forms.MenuItem();
            this.mnuImporterFichier = new System.Windows.Forms.MenuItem();
            this.mnuExportFichier = new System.Windows.Forms.MenuItem();
            this.mnuDocumentation = new System.Windows.Forms.MenuItem();
            this.mnuDocumentation1 = new System.Windows.Forms.MenuItem();
            this.mnuDocumentation2 = new System.Windows.Forms.MenuItem();
            this.mnuFenetre = new System.Windows.Forms.MenuItem();
            this.mnuCascade = new System.Windows.Forms.MenuItem();
            this.mnuMosaiqueH = new System.Windows.Forms.MenuItem();
            this.mnuMosaiqueV = new System.Windows.Forms.MenuItem();
            this.mnuTout_FERMER = new System.Windows.Forms.MenuItem();
            this.mnuAide = new System.Windows.Forms.MenuItem();
            this.mnuAideUtilisateur = new System.Windows.Forms.MenuItem();
            this.mnuApropos = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mnuMenuPrincipal
            // 
            this.mnuMenuPrincipal.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFichier,
            this.mnuFichElecFiness,
            this.FichSTC,
            this.mnuImportExport,
            this.mnuDocumentation,
            this.mnuFenetre,
            this.mnuAide});
            // 
            // mnuFichier
            // 
            this.mnuFichier.Index = 0;
            this.mnuFichier.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuParametre,
            this.mnuRepertoire,
            this.mnuExporterParam,
            this.mnuImporterParam,
            this.mnuSeparateur,
            this.mnuQuitter});
            this.mnuFichier.Text = "&Fichier";
            // 
            // mnuParametre
            // 
            this.mnuParametre.Index = 0;
            this.mnuParametre.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.mnuParametre.Text = "&Paramètres FINESS";
            this.mnuParametre.Click += new System.EventHandler(this.mnuParametre_Click);
            // 
            // mnuRepertoire
            // 
            this.mnuRepertoire.Index = 1;
            this.mnuRepertoire.Text = "Répertoire de travail";
            this.mnuRepertoire.Click += new System.EventHandler(this.mnuRepertoire_Click);
            // 
            // mnuExporterParam
            // 
            this.mnuExporterParam.Index = 2;
            this.mnuExporterParam.Text = "Exporter les paramètres";
            this.mnuExporterParam.Click += new System.EventHandler(this.mnuExporterParam_Click);
            // 
            // mnuImporterParam
            // 
            this.mnuImporterParam.Index = 3;
            this.mnuImporterParam.Text = "Importer les paramètres";
            this.mnuImporterParam.Click += new System.EventHandler(this.mnuImporterParam_Click);
            // 
            // mnuSeparateur
            // 
            this.mnuSeparateur.Index = 4;
            this.mnuSeparateur.Text = "-";
            // 
            // mnuQuitter
            // 
            this.mnuQuitter.Index = 5;
            this.mnuQuitter.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
            this.mnuQuitter.Text = "&Quitter";
            this.mnuQuitter.Click += new System.EventHandler(this.mnuQuitter_Click);
            // 
            // mnuFichElecFiness
            // 
            this.mnuFichElecFiness.Index = 1;
            this.mnuFichElecFiness.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuFiness_BphNbAct,
            this.mnuFiness_BphProd,
            this.mnuFiness_BphConso,
            this.mnuStat_PPCO});
            this.mnuFichElecFiness.Text = "Fichiers FINESS";
            // 
            // mnuFiness_BphNbAct
            // 
            this.mnuFiness_BphNbAct.Index = 0;
            this.mnuFiness_BphNbAct.Text = "BPHN - Nombre d'actes";
            this.mnuFiness_BphNbAct.Click += new System.EventHandler(this.mnuBphNbAct_Click);
            // 
            // mnuFiness_BphProd
            // 
            this.mnuFiness_BphProd.Index = 1;
            this.mnuFiness_BphProd.Text = "BPHN - Production";
            this.mnuFiness_BphProd.Click += new System.EventHandler(this.mnuBphProd_Click);
            // 
            // mnuFiness_BphConso
            // 
            this.mnuFiness_BphConso.Index = 2;
            this.mnuFiness_BphConso.Text = "BPHN - Consommation";
            this.mnuFiness_BphConso.Click += new System.EventHandler(this.mnuBphConso_Click);
            // 
            // mnuStat_PPCO
            // 
            this.mnuStat_PPCO.Index = 3;
            this.mnuStat_PPCO.Text = "PPCO";
            this.mnuStat_PPCO.Click += new System.EventHandler(this.mnuPPCO_Click);
            // 
            // FichSTC
            // 
            this.FichSTC.Index = 2;
            this.FichSTC.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuStc_BphNbAct,
            this.mnuStc_BphProd,
            this.mnuStc_BphConso,
            this.mnuStat_Lac,
            this.mnuStc_ConsExtSpec,
            this.mnuStc_PPCO,
            this.mnuStat_Smur,
            this.mnuStc_Usmp});
            this.FichSTC.Text = "Fichiers STC";
            // 
            // mnuStc_BphNbAct
            // 
            this.mnuStc_BphNbAct.Index = 0;
            this.mnuStc_BphNbAct.Text = "BPHN - Nombre d'actes";
            this.mnuStc_BphNbAct.Click += new System.EventHandler(this.mnuBphNbAct_Click);
            // 
            // mnuStc_BphProd
            // 
            this.mnuStc_BphProd.Index = 1;
            this.mnuStc_BphProd.Text = "BPHN - Production";
            this.mnuStc_BphProd.Click += new System.EventHandler(this.mnuBphProd_Click);
            // 
            // mnuStc_BphConso
            // 
            this.mnuStc_BphConso.Index = 2;
            this.mnuStc_BphConso.Text = "BPHN - Consommation";
            this.mnuStc_BphConso.Click += new System.EventHandler(this.mnuBphConso_Click);
            // 
            // mnuStat_Lac
            // 
            this.mnuStat_Lac.Index = 3;
            this.mnuStat_Lac.Text = "LAC";
            this.mnuStat_Lac.Click += new System.EventHandler(this.mnuStat_Lac_Click);
            // 
            // mnuStc_ConsExtSpec
            // 
            this.mnuStc_ConsExtSpec.Index = 4;
            this.mnuStc_ConsExtSpec.Text = "Consultations externes spécialisées";
            this.mnuStc_ConsExtSpec.Click += new System.EventHandler(this.mnuConsExtSpec_Click);
            // 
            // mnuStc_PPCO
            // 
            this.mnuStc_PPCO.Index = 5;
            this.mnuStc_PPCO.Text = "PPCO";
            this.mnuStc_PPCO.Click += new System.EventHandler(this.mnuPPCO_Click);
            // 
            // mnuStat_Smur
            // 
            this.mnuStat_Smur.Index = 6;
            this.mnuStat_Smur.Text = "SMUR";
            this.mnuStat_Smur.Click += new System.EventHandler(this.mnuStat_Smur_Click);
            // 
            // mnuStc_Usmp
            // 
            this.mnuStc_Usmp.Index = 7;
            this.mnuStc_Usmp.Text = "USMP";
            this.mnuStc_Usmp.Click += new System.EventHandler(this.mnuUsmp_Click);
            // 
            // mnuImportExport
            // 
            this.mnuImportExport.Index = 3;
            this.mnuImportExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuImporterFichier,
            this.mnuExportFichier});
            this.mnuImportExport.Text = "Fichiers";
            // 
            // mnuImporterFichier
            // 
            this.mnuImporterFichier.Index = 0;
            this.mnuImporterFichier.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.mnuImporterFichier.Text = "Importer";
            this.mnuImporterFichier.Click += new System.EventHandler(this.mnuImporterFichier_Click);
            // 
            // mnuExportFichier
            // 
            this.mnuExportFichier.Index = 1;
            this.mnuExportFichier.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.mnuExportFichier.Text = "Exporter";
            this.mnuExportFichier.Click += new System.EventHandler(this.mnuExportFichier_Click);
            // 
            // mnuDocumentation
            // 
            this.mnuDocumentation.Index = 4;
            this.mnuDocumentation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDocumentation1,
            this.mnuDocumentation2});
            this.mnuDocumentation.Text = "Documentation";
            // 
            // mnuDocumentation1
            // 
            this.mnuDocumentation1.Index = 0;
            this.mnuDocumentation1.Text = "Notice";
            this.mnuDocumentation1.Click += new System.EventHandler(this.mnuDocumentation1_Click);
            // 
            // mnuDocumentation2
            // 
            this.mnuDocumentation2.Index = 1;
            this.mnuDocumentation2.Text = "Formats";
            this.mnuDocumentation2.Click += new System.EventHandler(this.mnuDocumentation2_Click);
            // 
            // mnuFenetre
            // 
            this.mnuFenetre.Index = 5;
            this.mnuFenetre.MdiList = true;
            this.mnuFenetre.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuCascade,
            this.mnuMosaiqueH,
            this.mnuMosaiqueV,
            this.mnuTout_FERMER});
            this.mnuFenetre.Text = "Fe&nêtre";
            // 
            // mnuCascade
            // 
            this.mnuCascade.Index = 0;
            this.mnuCascade.Text = "Cascade";
            this.mnuCascade.Click += new System.EventHandler(this.mnuCascade_Click);
            // 
            // mnuMosaiqueH
            // 
            this.mnuMosaiqueH.Index = 1;
            this.mnuMosaiqueH.Text = "Mosaïque horizontale";
            this.mnuMosaiqueH.Click += new System.EventHandler(this.mnuMosaiqueH_Click);
            // 
            // mnuMosaiqueV
            // 
            this.mnuMosaiqueV.Index = 2;
            this.mnuMosaiqueV.Text = "Mosaïque verticale";
            this.mnuMosaiqueV.Click += new System.EventHandler(this.mnuMosaiqueV_Click);
            // 
            // mnuTout_FERMER
            // 
            this.mnuTout_FERMER.Index = 3;
            this.mnuTout_FERMER.Text = "Tout fermer";
            this.mnuTout_FERMER.Click += new System.EventHandler(this.mnuTout_FERMER_Click);
            // 
            // mnuAide
            // 
            this.mnuAide.Index = 6;
            this.mnuAide.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAideUtilisateur,
            this.mnuApropos});
            this.mnuAide.Text = "&?";
            // 
            // mnuAideUtilisateur
            // 
            this.mnuAideUtilisateur.Index = 0;
            this.mnuAideUtilisateur.Text = "Aide";
            this.mnuAideUtilisateur.Click += new System.EventHandler(this.mnuAideUtilisateur_Click);
            // 
            // mnuApropos
            // 
            this.mnuApropos.Index = 1;
            this.mnuApropos.Text = "A propos";
            this.mnuApropos.Click += new System.EventHandler(this.mnuApropos_Click);
            // 
            // MenuPrincipal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(752, 577);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.mnuMenuPrincipal;
            this.Name = "MenuPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FICHSUP";
            this.Load += new System.EventHandler(this.MenuPrincipal_Load);
            this.ResumeLayout(false);
        }

        private void mnuParametre_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The wait cursor shows while the work runs, and finally restores the default even
                // after an error message; the other form-opening handlers follow the same pattern.
                this.Cursor = Cursors.WaitCursor;
                // Every child window is closed before the FINESS parameters dialog opens.
                while (MdiChildren.Length != 0)
                    MdiChildren[0].Close();
                FrmNFiness frm = new FrmNFiness();
                frm.Text = "Paramètres FINESS";
                frm.quateviaLabelTitre.Text = "Paramètres FINESS";
                // ShowDialog blocks until the dialog closes, so Dispose and GererMenus run only
                // afterwards, and the menus then reflect TYPE_FICHIER and MENUS_STC as they stand
                // after the dialog.
                frm.ShowDialog();
                frm.Dispose();
                GererMenus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuQuitter_Click(object sender, System.EventArgs e)
        {
            // Quitting disposes this main form directly, with no confirmation and no check of open
            // child windows.
            base.Dispose();
        }

        private void GererMenus()
        {
            // Exact comparison with PMSI: that value shows the FINESS menu and hides STC; any
            // other value, including a different letter case, shows STC and narrows its items.
            if (_oTrtBD.RechBDDParamByNom("TYPE_FICHIER") == "PMSI")
            {
                mnuFichElecFiness.Visible = true;
                FichSTC.Visible = false;
            }
            else
            {
                FichSTC.Visible = true;
                mnuFichElecFiness.Visible = false;
                GererMenusSTC();
            }
        }

        private void GererMenusSTC()
        {
            // Any error, such as a failed parameter read, is swallowed; if it happens after the
            // hiding loop, the STC menu is left with no visible items.
            try
            {
                // A semicolon-separated list such as LAC;PPCO leaves exactly those two STC items
                // visible.
                string sMenus = _oTrtBD.RechBDDParamByNom("MENUS_STC");
                // All items are hidden first, so an item shows only when its token appears; tokens
                // are matched case-sensitively and without trimming, so "LAC; PPCO" shows LAC
                // only.
                for (int i = 0; i < FichSTC.MenuItems.Count; i++)
                {
                    FichSTC.MenuItems[i].Visible = false;
                }
                // Unknown tokens, the empty token after a trailing semicolon, and repeated tokens
                // fall through the switch or set the same item again.
                foreach (string sMenu in sMenus.Split(new char[] { ';' }))
                {
                    switch (sMenu)
                    {
                        case "LAC":
                            mnuStat_Lac.Visible = true;
                            break;
                        // Token names differ from menu texts here: T2A_BPHN selects the act-count
                        // item and T2A_RefBase the USMP item.
                        case "T2A_BPHN":
                            mnuStc_BphNbAct.Visible = true;
                            break;
                        case "BPHN_PROD":
                            mnuStc_BphProd.Visible = true;
                            break;
                        case "BPHN_CONSO":
                            mnuStc_BphConso.Visible = true;
                            break;
                        case "CONS_EXT":
                            mnuStc_ConsExtSpec.Visible = true;
                            break;
                        case "PPCO":
                            mnuStc_PPCO.Visible = true;
                            break;
                        case "SMUR":
                            mnuStat_Smur.Visible = true;
                            break;
                        case "T2A_RefBase":
                            mnuStc_Usmp.Visible = true;
                            break;
                    }
                }
            }
            catch
            {
            }
        }

        private void mnuImporterFichier_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Each click builds a new import form as a non-modal child, so repeated clicks
                // open several copies.
                FrmImport frm = new FrmImport();
                frm.MdiParent = this;
                frm.Text = "Import des fichiers";
                frm.quateviaLabelTitre.Text = "Import des fichiers";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuExportFichier_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Same pattern for the export list form: a new non-modal child per click.
                FrmListExportFichier frm = new FrmListExportFichier();
                frm.MdiParent = this;
                frm.Text = "Export des fichiers";
                frm.quateviaLabelTitre.Text = "Export des fichiers";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuAideUtilisateur_Click(object sender, System.EventArgs e)
        {
            // The help path joins the application folder and the fichierAide app setting;
            // Process.Start opens it with the program associated with its file type, and any
            // failure is shown as a warning.
            string sFichierAide = _oUtil._PathApplication + System.Configuration.ConfigurationManager.AppSettings["fichierAide"];
            try
            {
                Process.Start(sFichierAide);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void mnuApropos_Click(object sender, System.EventArgs e)
        {
            // The about box gets the application folder and is shown modally with this window as
            // its owner.
            nsApropos.Apropos frm = new nsApropos.Apropos(_oUtil._PathApplication);
            frm.ShowDialog(this);
        }

        private void MenuPrincipal_Load(object sender, System.EventArgs e)
        {
            try
            {
                string sVersion, sCtlVersion;
                // The configuration version sets the title; the control value read from the
                // configuration is replaced at once by the one computed from the files, so only
                // that computed value is compared with the signature file.
                LireInfoConfig(out sVersion, out sCtlVersion);
                sCtlVersion = CalcCtlVersion();
                // When the signature differs, the application exits before rights are applied; an
                // exception, such as a missing signature file, skips both the exit and the rights
                // and only shows its message.
                if (!ControleSignature(sCtlVersion))
                {
                    Application.Exit();
                    return;
                }
                AppliquerDroits();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private bool ControleSignature(string sCtlVersion)
        {
            string sSignature = "";
            // The reader is opened before the try, so a missing file throws from SignaturePath
            // without reaching the finally.
            StreamReader sr = new StreamReader(SignaturePath, Encoding.Default);
            try
            {
                string sLigne = string.Empty;
                // Only the last line counts: each line overwrites sSignature with the 32
                // characters starting at offset 10, i.e. characters 11 to 42 of the line; a line
                // shorter than 42 characters throws and is rethrown with its message.
                while ((sLigne = sr.ReadLine()) != null)
                {
                    sSignature = sLigne.Substring(10, 32);
                }
                if (sSignature != sCtlVersion)
                {
                    MessageBox.Show("Le contrôle d'intégrité de l'application a échoué.", "FICHSUP");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps the message and inner exception of the caught one,
                // not the caught exception itself.
                throw new Exception(ex.Message, ex.InnerException);
            }
            finally
            {
                if (sr != null)
                    sr.Close();
            }
        }

        public string CalcCtlVersion()
        {
            // The array has exactly fourteen slots for the fourteen paths below; adding a path
            // without enlarging it throws IndexOutOfRangeException.
            string[] fichiers = new string[14];
            int i = 0;
            string sPath = _oUtil._PathApplication;
            fichiers[i++] = sPath + @"\FICHSUP.exe";
            fichiers[i++] = sPath + @"\QUATEVIADesign.dll";
            fichiers[i++] = sPath + @"\RefFichSup.dll";
            fichiers[i++] = sPath + @"\Quatevia.Outils.ParamRep.dll";
            fichiers[i++] = sPath + @"\Quatevia.ControlIntegrite.dll";
            fichiers[i++] = sPath + @"\Quatevia.ControlFinessv40.dll";
            fichiers[i++] = sPath + @"\Quatevia.ePOP3.dll";
            fichiers[i++] = sPath + @"\atihutils.dll";
            fichiers[i++] = sPath + @"\Quatevia.Outils.Format.dll";
            fichiers[i++] = sPath + @"\Quatevia.ePmsiInfo.dll";
            fichiers[i++] = sPath + @"\FICHSUP.Metier.dll";
            fichiers[i++] = sPath + @"\FICHSUP.BDD.dll";
            fichiers[i++] = sPath + @"\Quatevia.API.PP.UTILS.dll";
            fichiers[i++] = sPath + @"\Quatevia.Apropos.dll";
            try
            {
                // The check value computed by the integrity library from these files is what
                // ControleSignature compares with the signature line.
                return Quatevia.ControlIntegrite.ControlIntegrite.CalculVersion(fichiers);
            }
            catch (Exception ex)
            {
                // A failure is rethrown with a fixed French prefix and the original message on the
                // next line.
                throw new Exception("Erreur lors du calcul de la version de contrôle." + Environment.NewLine + ex.Message, ex.InnerException);
            }
            finally
            {
                fichiers = null;
            }
        }

        private void AppliquerDroits()
        {
            try
            {
                // On any failure of DroitMRspFich, CreationDroit runs and DroitMRspFich is tried
                // again; an error on that second pass goes to the Load handler's message box.
                _oTrtBD.DoReq(_oUtil._PathApplication, Properties.Settings.Default.DroitMRspFich);
            }
            catch
            {
                _oTrtBD.DoReq(_oUtil._PathApplication, Properties.Settings.Default.CreationDroit);
                _oTrtBD.DoReq(_oUtil._PathApplication, Properties.Settings.Default.DroitMRspFich);
            }
        }

        private void LireInfoConfig(out string sVersion, out string sCtlVersion)
        {
            FICHSUP.metier.CMetier oMet = _oUtil._oMet;
            // Version data comes from the file named by the fichierCfg app setting in the
            // application folder; a version X gives a title of the product name followed by " -
            // Version X".
            oMet.InfoCfg(_oUtil._PathApplication, out sVersion, out sCtlVersion, _oUtil._PathApplication + System.Configuration.ConfigurationManager.AppSettings["fichierCfg"]);
            this.Text = Application.ProductName + " - Version " + sVersion;
        }

        private void OuvrirDocument(string sFichier)
        {
            // The copy source is in the application folder, whatever the current directory. A
            // failure there throws before the try, so nothing is launched.
            File.Delete(Path.GetTempPath() + "Documentation.htm");
            // The fixed temporary names are shared by both documentation items, so opening one
            // replaces the previous copy.
            File.Copy(_oUtil._PathApplication + @"\Documentation\" + sFichier, Path.GetTempPath() + "Documentation.tmp", true);
            FileStream fs = new FileStream(Path.GetTempPath() + "Documentation.htm", FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, Encoding.Default);
            StreamReader sr = new StreamReader(Path.GetTempPath() + "Documentation.tmp", Encoding.Default);
            try
            {
                // A charset meta line goes ahead of the copied content, declaring windows-1252 for
                // text read and written with Encoding.Default.
                sw.WriteLine("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=windows-1252\">");
                sw.Write(sr.ReadToEnd());
            }
            finally
            {
                sw.Close();
                sr.Close();
                File.Delete(Path.GetTempPath() + "Documentation.tmp");
                // Launching sits in finally, so the HTML file is opened even if writing its
                // content failed; both streams are closed and the temporary copy removed first.
                Process.Start(Path.GetTempPath() + "Documentation.htm");
            }
        }

        private void mnuRepertoire_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Also opened from the constructor when the working folder is incomplete; shown
                // non-modally as a child window.
                FrmParam frm = new FrmParam();
                frm.MdiParent = this;
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuExporterParam_Click(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The export goes to Parametres.xml in the chosen folder, and its boolean result
                // picks the information or the error message; cancelling the folder dialog does
                // nothing.
                if (Quatevia.Outils.ParamRep.ParamRepertoire.ExporterParametre("FICHSUP", dlg.SelectedPath + @"\Parametres.xml"))
                    MessageBox.Show(string.Format("Les paramètres ont été exportés dans le fichier {0}.", dlg.SelectedPath + @"\Parametres.xml"), "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MessageBox.Show("L'export des paramètres a échoué.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void mnuImporterParam_Click(object sender, System.EventArgs e)
        {
            // The optional backup reuses the export handler, which ignores its sender and event
            // arguments.
            if (MessageBox.Show("Voulez-vous sauvegarder les paramètres actuels avant l'import ?", "Sauvegarde des paramètres", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                mnuExporterParam_Click(this, null);
            OpenFileDialog dlg = new OpenFileDialog();
            // Declining this prompt or cancelling the file dialog leaves the current settings
            // untouched.
            if (MessageBox.Show("Voulez-vous importer un fichier de paramètres ?", "Import des paramètres", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Imported settings go to a FICHSUP folder under local application data; after
                    // the settings are reloaded the application exits, so they take effect on the
                    // next start.
                    if (Quatevia.Outils.ParamRep.ParamRepertoire.ImporterParametre(dlg.FileName, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\FICHSUP"))
                    {
                        MessageBox.Show("Les paramètres ont été importés.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Quatevia.Outils.ParamRep.Properties.Settings.Default.Reload();
                        MessageBox.Show("L'application va se fermer pour prendre en compte les nouveaux paramètres.", "Redémarrage", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Application.Exit();
                    }
                    else
                        MessageBox.Show("L'import des paramètres a échoué.", "Erreur", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
        }

        private void mnuStat_Lac_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Same non-modal child pattern as the import form, but these statistics forms
                // expose their title label as quateviaLabTitre rather than quateviaLabelTitre.
                Frmlac frm = new Frmlac();
                frm.MdiParent = this;
                frm.Text = "LAC";
                frm.quateviaLabTitre.Text = "LAC";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuBphNbAct_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Reached from both the FINESS and the STC act-count items.
                Frmbphn_nbact frm = new Frmbphn_nbact();
                frm.MdiParent = this;
                frm.Text = "BPHN - Nombre d'actes";
                frm.quateviaLabTitre.Text = "BPHN - Nombre d'actes par code";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuBphProd_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Reached from both the FINESS and the STC production items.
                Frmbphn_prod frm = new Frmbphn_prod();
                frm.MdiParent = this;
                frm.Text = "BPHN - Production";
                frm.quateviaLabTitre.Text = "BPHN - Production par code";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuBphConso_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Reached from both the FINESS and the STC consumption items.
                Frmbphn_conso frm = new Frmbphn_conso();
                frm.MdiParent = this;
                frm.Text = "BPHN - Consommation";
                frm.quateviaLabTitre.Text = "BPHN - Consommation par code";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuConsExtSpec_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                FrmConsExtSpec frm = new FrmConsExtSpec();
                frm.MdiParent = this;
                frm.Text = "Consultations externes spécialisées";
                frm.quateviaLabTitre.Text = "Consultations externes spécialisées";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuPPCO_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Shared by the FINESS and STC PPCO items.
                FrmPPCO frm = new FrmPPCO();
                frm.MdiParent = this;
                frm.Text = "PPCO";
                frm.quateviaLabTitre.Text = "PPCO";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuStat_Smur_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                FrmSmur frm = new FrmSmur();
                frm.MdiParent = this;
                frm.Text = "SMUR";
                frm.quateviaLabTitre.Text = "SMUR";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuUsmp_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Opened by the USMP item, which GererMenusSTC shows for the T2A_RefBase token.
                Frmusmp frm = new Frmusmp();
                frm.MdiParent = this;
                frm.Text = "USMP";
                frm.quateviaLabTitre.Text = "USMP";
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuDocumentation1_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // OuvrirDocument errors, such as a missing Notice.htm in the Documentation folder,
                // end in this handler's message box.
                OuvrirDocument("Notice.htm");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void mnuDocumentation2_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Same path for Formats.htm; it reuses the temporary files of the Notice item.
                OuvrirDocument("Formats.htm");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
