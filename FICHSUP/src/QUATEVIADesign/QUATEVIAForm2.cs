/*
 * Base grid screen with a toolbar, a title, an input panel, a read-only DataGrid and a bottom
 * search bar. Its controls are protected so that derived screens fill and wire them.
 * RemplirDataGrid binds a data set's first table to a grid, showing only the chosen columns.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.DESIGN;

namespace QUATEVIADesign
{
    /// <summary>
    /// Ecran de base avec une grille DataGrid : barre d'outils, titre, zone de saisie (panel2),
    /// grille (panelDataGrid) et barre de recherche (panel1) en bas.
    /// </summary>
    public class QUATEVIAForm2 : Form
    {
        #region Declaration des composants graphiques
        /// <summary>
        /// Owns the image lists and the tooltip, and releases them in Dispose.
        /// </summary>
        private IContainer components;

        protected ToolBar _toolBar1;
        protected ToolBarButton toolBarButtonNouveau;
        public QUATEVIALabel quateviaLabTitre;

        protected Panel panel2;
        protected Label label1;
        protected QUATEVIATextbox QUATEVIATextbox;
        protected Label label2;
        protected QUATEVIAComboBox QUATEVIAComboBox;
        protected QUATEVIAButton quateviaButtonValider;
        protected QUATEVIAButton quateviaButtonAnnuler;

        protected Panel panelDataGrid;
        protected QUATEVIADataGrid dataGridEx;

        protected Panel panel1;
        protected QUATEVIAComboBox quateviaComboBoxFiltre;
        protected TextBox textBoxRecherche;
        protected QUATEVIAButton quateviaButtonRechercher;
        protected QUATEVIALabel quateviaLabelNbResultats;

        protected ImageList imageListModif;
        protected ImageList imageListSupp;
        protected ToolTip toolTip1;
        protected DataSet dsQUATEVIA;
        #endregion

        #region Variables
        // Dernière requête de la grille
        protected string _sql;
        #endregion

        #region Constructeur
        public QUATEVIAForm2()
        {
            InitializeComponent();
        }
        #endregion

        #region Nettoyage des ressources
        protected override void Dispose(bool disposing)
        {
            // Releases only what the container owns; child controls are released by the base Form.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Remplissage de la grille
        /// <summary>
        /// Lie la première table du DataSet à la grille avec un style qui ne montre que les colonnes
        /// données, sous les libellés donnés (même index).
        /// </summary>
        protected void RemplirDataGrid(DataGrid oGrille, DataSet oDataSet, string[] sColonnes, string[] sLibelles)
        {
            // Only the first table is used, so an empty DataSet throws here.
            DataTable oTable = oDataSet.Tables[0];
            oGrille.DataSource = oTable.DefaultView;

            DataGridTableStyle oStyle = new DataGridTableStyle();
            // The grid applies this style only when MappingName matches the bound table's name.
            oStyle.MappingName = oTable.TableName;
            oStyle.RowHeadersVisible = false;
            oStyle.ReadOnly = true;
            // sLibelles is read at the same index, so it must be at least as long as sColonnes.
            // For example, {"CODE","LIB"} with {"Code","Libellé"} shows two columns with those
            // headers and hides the table's other columns.
            for (int i = 0; i < sColonnes.Length; i++)
            {
                DataGridColumnStyle oColonne = new DataGridTextBoxColumn();
                oColonne.MappingName = sColonnes[i];
                oColonne.HeaderText = sLibelles[i];
                oStyle.GridColumnStyles.Add(oColonne);
            }
            // Clearing first means a repeated call replaces the earlier style instead of adding a
            // second one with the same mapping name.
            oGrille.TableStyles.Clear();
            oGrille.TableStyles.Add(oStyle);
        }
        #endregion

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Docked controls are laid out from the last one added, so the toolbar, title and panel2
        /// stack at the top, panel1 sits at the bottom and panelDataGrid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this._toolBar1 = new ToolBar();
            this.toolBarButtonNouveau = new ToolBarButton();
            this.quateviaLabTitre = new QUATEVIALabel();
            this.panel2 = new Panel();
            this.label1 = new Label();
            this.QUATEVIATextbox = new QUATEVIATextbox();
            this.label2 = new Label();
            this.QUATEVIAComboBox = new QUATEVIAComboBox();
            this.quateviaButtonValider = new QUATEVIAButton();
            this.quateviaButtonAnnuler = new QUATEVIAButton();
            this.panelDataGrid = new Panel();
            this.dataGridEx = new QUATEVIADataGrid();
            this.panel1 = new Panel();
            this.quateviaComboBoxFiltre = new QUATEVIAComboBox();
            this.textBoxRecherche = new TextBox();
            this.quateviaButtonRechercher = new QUATEVIAButton();
            this.quateviaLabelNbResultats = new QUATEVIALabel();
            this.imageListModif = new ImageList(this.components);
            this.imageListSupp = new ImageList(this.components);
            this.toolTip1 = new ToolTip(this.components);
            this.dsQUATEVIA = new DataSet();
            ((ISupportInitialize)(this.dataGridEx)).BeginInit();
            ((ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panel2.SuspendLayout();
            this.panelDataGrid.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _toolBar1
            // 
            this._toolBar1.Buttons.Add(this.toolBarButtonNouveau);
            this._toolBar1.Name = "_toolBar1";
            this.toolBarButtonNouveau.Text = "Nouveau";
            // 
            // quateviaLabTitre
            // 
            this.quateviaLabTitre.Dock = DockStyle.Top;
            this.quateviaLabTitre.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.quateviaLabTitre.Name = "quateviaLabTitre";
            this.quateviaLabTitre.Size = new Size(672, 24);
            this.quateviaLabTitre.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel2 : zone de saisie
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.QUATEVIATextbox);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.QUATEVIAComboBox);
            this.panel2.Controls.Add(this.quateviaButtonValider);
            this.panel2.Controls.Add(this.quateviaButtonAnnuler);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(672, 136);
            this.label1.Location = new Point(8, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(112, 20);
            this.QUATEVIATextbox.Location = new Point(128, 12);
            this.QUATEVIATextbox.Name = "QUATEVIATextbox";
            this.QUATEVIATextbox.Size = new Size(100, 20);
            this.label2.Location = new Point(8, 44);
            this.label2.Name = "label2";
            this.label2.Size = new Size(112, 20);
            this.QUATEVIAComboBox.Location = new Point(128, 44);
            this.QUATEVIAComboBox.Name = "QUATEVIAComboBox";
            this.QUATEVIAComboBox.Size = new Size(300, 22);
            this.quateviaButtonValider.Location = new Point(240, 100);
            this.quateviaButtonValider.Name = "quateviaButtonValider";
            this.quateviaButtonValider.Size = new Size(88, 25);
            this.quateviaButtonValider.Text = "&Valider";
            this.quateviaButtonAnnuler.Location = new Point(344, 100);
            this.quateviaButtonAnnuler.Name = "quateviaButtonAnnuler";
            this.quateviaButtonAnnuler.Size = new Size(88, 25);
            this.quateviaButtonAnnuler.Text = "&Annuler";
            // 
            // panelDataGrid : la grille occupe le milieu
            // 
            this.panelDataGrid.Controls.Add(this.dataGridEx);
            this.panelDataGrid.Dock = DockStyle.Fill;
            this.panelDataGrid.Name = "panelDataGrid";
            this.dataGridEx.CaptionVisible = false;
            this.dataGridEx.DataMember = "";
            this.dataGridEx.Dock = DockStyle.Fill;
            this.dataGridEx.Name = "dataGridEx";
            this.dataGridEx.ReadOnly = true;
            // 
            // panel1 : recherche, filtre et nombre de résultats
            // 
            this.panel1.Controls.Add(this.quateviaComboBoxFiltre);
            this.panel1.Controls.Add(this.textBoxRecherche);
            this.panel1.Controls.Add(this.quateviaButtonRechercher);
            this.panel1.Controls.Add(this.quateviaLabelNbResultats);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(672, 27);
            this.quateviaComboBoxFiltre.Location = new Point(192, 1);
            this.quateviaComboBoxFiltre.Name = "quateviaComboBoxFiltre";
            this.quateviaComboBoxFiltre.Size = new Size(160, 22);
            this.textBoxRecherche.Location = new Point(360, 2);
            this.textBoxRecherche.Name = "textBoxRecherche";
            this.textBoxRecherche.Size = new Size(120, 20);
            this.quateviaButtonRechercher.Location = new Point(488, 1);
            this.quateviaButtonRechercher.Name = "quateviaButtonRechercher";
            this.quateviaButtonRechercher.Size = new Size(81, 23);
            this.quateviaButtonRechercher.Text = "Rechercher";
            this.quateviaLabelNbResultats.Location = new Point(576, 6);
            this.quateviaLabelNbResultats.Name = "quateviaLabelNbResultats";
            this.quateviaLabelNbResultats.Size = new Size(96, 16);
            // 
            // dsQUATEVIA
            // 
            this.dsQUATEVIA.DataSetName = "dsQUATEVIA";
            // 
            // QUATEVIAForm2
            // 
            this.ClientSize = new Size(672, 461);
            this.Controls.Add(this.panelDataGrid);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.quateviaLabTitre);
            this.Controls.Add(this._toolBar1);
            this.Name = "QUATEVIAForm2";
            ((ISupportInitialize)(this.dataGridEx)).EndInit();
            ((ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelDataGrid.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
