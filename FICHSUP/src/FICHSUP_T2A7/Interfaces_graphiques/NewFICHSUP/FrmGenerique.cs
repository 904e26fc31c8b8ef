/*
 * Builds a form on top of QUATEVIAForm2 that adds two period drop-downs: cmbPeriode in panel2 and
 * quateviaCBPeriodeVisu in panel1. The constructor creates the controls, sets the first tooltip,
 * then fills both lists from the ref table and preselects the stored "Periode" parameter in each.
 * Later selection changes keep cmbPeriode's tooltip in step with its text and copy the viewing
 * list's code into _PERIODEVISU.
 */
namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
	using System;
	using System.Data.Common;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.Windows.Forms;
	using QUATEVIADesign;
	using QUATEVIA.API.PP.UTILS.DESIGN;
	using FICHSUP.BDD;
	using FICHSUP_T2A7.Classe;


	/// <summary>
	/// Description résumée de FrmGenerique.
	/// </summary>
	public class FrmGenerique : QUATEVIAForm2
	{
		#region Declaration des composants graphiques

		public QUATEVIAComboBox cmbPeriode;
		public System.Windows.Forms.Label labelPeriode;
		/// <summary>
		/// Holds the CODE value of the viewing period, written only by
		/// quateviaCBPeriodeVisu_SelectedIndexChanged.
		/// </summary>
		public string _PERIODEVISU;

        private System.ComponentModel.IContainer components;
		#endregion
		
		public struct Item
		{
			public string Text;
			public string Value;
		}
		public QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox quateviaCBPeriodeVisu;
		public System.Windows.Forms.Label labelPeriodeVisu;
		
		#region "Constructeur"

        public FrmGenerique()
            : base()
        {
            // InitializeComponent has to run first, because infobulle and ChargerPeriode use the
            // controls it creates.
            try
            {
                //
                // Requis pour la prise en charge du Concepteur Windows Forms
                //
                InitializeComponent();
                infobulle();
                ChargerPeriode();
            }
            catch
            {
                throw;
            }
        }
        #endregion

		#region "Nettoyage des ressources"
		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Each SetChildIndex(x, 0) call brings x to the front, so the last control in each
		/// sequence ends up on top.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmGenerique));
			this.labelPeriode = new System.Windows.Forms.Label();
			this.cmbPeriode = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
			this.quateviaCBPeriodeVisu = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
			this.labelPeriodeVisu = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
			this.panelDataGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridEx)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// _toolBar1
			// 
			this._toolBar1.Location = new System.Drawing.Point(0, 0);
			this._toolBar1.Name = "_toolBar1";
			this._toolBar1.Size = new System.Drawing.Size(176, 42);
			// 
			// quateviaLabTitre
			// 
			this.quateviaLabTitre.Name = "quateviaLabTitre";
			// 
			// panelDataGrid
			// 
			this.panelDataGrid.Name = "panelDataGrid";
			// 
			// dataGridEx
			// 
			this.dataGridEx.Name = "dataGridEx";
			this.dataGridEx.ReadOnly = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.quateviaCBPeriodeVisu);
			this.panel1.Controls.Add(this.labelPeriodeVisu);
			this.panel1.Name = "panel1";
			this.panel1.Controls.SetChildIndex(this.quateviaLabelNbResultats, 0);
			this.panel1.Controls.SetChildIndex(this.quateviaButtonRechercher, 0);
			this.panel1.Controls.SetChildIndex(this.textBoxRecherche, 0);
			this.panel1.Controls.SetChildIndex(this.quateviaComboBoxFiltre, 0);
			this.panel1.Controls.SetChildIndex(this.labelPeriodeVisu, 0);
			this.panel1.Controls.SetChildIndex(this.quateviaCBPeriodeVisu, 0);
			// 
			// quateviaComboBoxFiltre
			// 
			this.quateviaComboBoxFiltre.Location = new System.Drawing.Point(192, 1);
			this.quateviaComboBoxFiltre.Name = "quateviaComboBoxFiltre";
			this.quateviaComboBoxFiltre.Size = new System.Drawing.Size(160, 22);
			this.quateviaComboBoxFiltre.TabStop = false;
			// 
			// textBoxRecherche
			// 
			this.textBoxRecherche.Name = "textBoxRecherche";
			this.textBoxRecherche.TabStop = false;
			// 
			// quateviaButtonRechercher
			// 
			this.quateviaButtonRechercher.Name = "quateviaButtonRechercher";
			this.quateviaButtonRechercher.TabStop = false;
			// 
			// quateviaLabelNbResultats
			// 
			this.quateviaLabelNbResultats.Name = "quateviaLabelNbResultats";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.labelPeriode);
			this.panel2.Controls.Add(this.cmbPeriode);
			this.panel2.Name = "panel2";
			this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
			this.panel2.Controls.SetChildIndex(this.label2, 0);
			this.panel2.Controls.SetChildIndex(this.label1, 0);
			this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
			this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
			this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
			this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
			// 
			// label1
			// 
			this.label1.Name = "label1";
			// 
			// QUATEVIATextbox
			// 
			this.QUATEVIATextbox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.QUATEVIATextbox.Name = "QUATEVIATextbox";
			this.QUATEVIATextbox.Size = new System.Drawing.Size(176, 20);
			// 
			// label2
			// 
			this.label2.Name = "label2";
			// 
			// QUATEVIAComboBox
			// 
			this.QUATEVIAComboBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.QUATEVIAComboBox.Name = "QUATEVIAComboBox";
			// 
			// quateviaButtonValider
			// 
			this.quateviaButtonValider.Name = "quateviaButtonValider";
			// 
			// quateviaButtonAnnuler
			// 
			this.quateviaButtonAnnuler.Name = "quateviaButtonAnnuler";
			// 
			// imageListModif
			// 
			this.imageListModif.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListModif.ImageStream")));
			// 
			// imageListSupp
			// 
			this.imageListSupp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSupp.ImageStream")));
			// 
			// labelPeriode
			// 
			this.labelPeriode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPeriode.Location = new System.Drawing.Point(410, 108);
			this.labelPeriode.Name = "labelPeriode";
			this.labelPeriode.Size = new System.Drawing.Size(46, 16);
			this.labelPeriode.TabIndex = 93;
			this.labelPeriode.Text = "Période";
			this.labelPeriode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmbPeriode
			// 
			this.cmbPeriode.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbPeriode.Location = new System.Drawing.Point(464, 104);
			this.cmbPeriode.Name = "cmbPeriode";
			this.cmbPeriode.Size = new System.Drawing.Size(120, 22);
			this.cmbPeriode.TabIndex = 94;
			this.cmbPeriode.TabStop = false;
			this.cmbPeriode.MouseHover += new System.EventHandler(this.cmbPeriode_MouseHover);
			this.cmbPeriode.SelectedIndexChanged += new System.EventHandler(this.cmbPeriode_SelectedIndexChanged);
			// 
			// quateviaCBPeriodeVisu
			// 
			this.quateviaCBPeriodeVisu.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.quateviaCBPeriodeVisu.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.quateviaCBPeriodeVisu.Location = new System.Drawing.Point(64, 0);
			this.quateviaCBPeriodeVisu.Name = "quateviaCBPeriodeVisu";
			this.quateviaCBPeriodeVisu.Size = new System.Drawing.Size(120, 22);
			this.quateviaCBPeriodeVisu.TabIndex = 96;
			this.quateviaCBPeriodeVisu.TabStop = false;
			this.quateviaCBPeriodeVisu.Text = "quateviaComboBox1";
			this.quateviaCBPeriodeVisu.SelectedIndexChanged += new System.EventHandler(this.quateviaCBPeriodeVisu_SelectedIndexChanged);
			// 
			// labelPeriodeVisu
			// 
			this.labelPeriodeVisu.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.labelPeriodeVisu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelPeriodeVisu.Location = new System.Drawing.Point(8, 0);
			this.labelPeriodeVisu.Name = "labelPeriodeVisu";
			this.labelPeriodeVisu.Size = new System.Drawing.Size(48, 16);
			this.labelPeriodeVisu.TabIndex = 97;
			this.labelPeriodeVisu.Text = "Période";
			this.labelPeriodeVisu.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FrmGenerique
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(672, 461);
			this.Name = "FrmGenerique";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
			this.panelDataGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridEx)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        #endregion

        #region "Méthodes privées"

        /// <summary>
        /// Both lists use CODE as the value and LIBELLE as the shown text. The 'M' rows fill
        /// cmbPeriode and the 'P' rows fill the viewing list.
        /// </summary>
        public void ChargerPeriode()
        {
            try
            {
                Util oUtil = new Util();

                DatabaseProcessor oTraitementBD = oUtil._oTrtBD;
                //Chargement de la liste des périodes 
                cmbPeriode = (QUATEVIAComboBox)oUtil.LoadRefBDFichSup(this.cmbPeriode, "Select CODE,LIBELLE from ref where TYPE='M'", "CODE", "LIBELLE");
                // Read once and applied to both lists, so the viewing list only shows a selection
                // if its 'P' codes contain this value.
                string periode = oTraitementBD.RechBDDParamByNom("Periode");
                cmbPeriode.SelectedValue = periode;
                //Chargement de la liste des périodes de visualisation
                quateviaCBPeriodeVisu = (QUATEVIAComboBox)oUtil.LoadRefBDFichSup(this.quateviaCBPeriodeVisu, "Select CODE,LIBELLE from ref where TYPE='P'", "CODE", "LIBELLE");
                quateviaCBPeriodeVisu.SelectedValue = periode;
            }
            catch
            {
                throw;
            }
        }
        #endregion
        private void infobulle()
        {
            // Runs before ChargerPeriode fills the list, so this first tooltip uses the text the
            // combo has before loading.
            toolTip1.SetToolTip(this.cmbPeriode, this.cmbPeriode.Text);
        }

        private void cmbPeriode_SelectedIndexChanged(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(this.cmbPeriode, this.cmbPeriode.Text);
        }

        private void cmbPeriode_MouseHover(object sender, EventArgs e)
        {
            // Setting the tooltip again on hover keeps it matched to the current text, even when
            // the text changed without a change of index.
            toolTip1.SetToolTip(this.cmbPeriode, this.cmbPeriode.Text);
        }

        private void quateviaCBPeriodeVisu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also runs when the constructor sets the start value, so the field holds the
            // viewing code from load onward; with no period selected it is empty.
            this._PERIODEVISU = Convert.ToString(this.quateviaCBPeriodeVisu.SelectedValue);
        }
	}
}
