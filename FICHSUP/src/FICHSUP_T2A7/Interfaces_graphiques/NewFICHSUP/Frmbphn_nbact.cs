using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
	/// <summary>
	/// Grid and entry form for NOMTABLE rows. Each row holds four numeric values per reference and
	/// is keyed by CHAMP_CODE. Rows can be listed, searched, added, modified and deleted.
	/// </summary>
	public class Frmbphn_nbact : FrmGeneric
	{
		#region  Code généré par le Concepteur de Windows Form 
		
		//UserControl remplace Dispose pour nettoyer la liste des composants.
		protected override void Dispose(bool disposing)
		{
			// Only managed components are released, and only on an explicit Dispose, not from the
			// finalizer.
			if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
			}
			base.Dispose(disposing);
		}
		
		//Requis par le Concepteur Windows Form
		private System.ComponentModel.IContainer components = null;

        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox quateviaComboBoxCode;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel labelEntete;
        private System.Windows.Forms.GroupBox groupBoxValeurs;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel labelValeur1;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre quateviaTextboxValeur2;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel labelValeur4;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel labelValeur3;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel labelValeur2;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre quateviaTextboxValeur4;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre quateviaTextboxValeur1;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel labelValeur4Suite;
        private QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre quateviaTextboxValeur3;
		//REMARQUE : la procédure suivante est requise par le Concepteur Windows Form
		//Elle peut être modifiée en utilisant le Concepteur Windows Form.  
		//Ne la modifiez pas en utilisant l'éditeur de code.
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frmbphn_nbact));
            this.quateviaComboBoxCode = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox();
            this.labelEntete = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.groupBoxValeurs = new System.Windows.Forms.GroupBox();
            this.labelValeur4Suite = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.labelValeur4 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.labelValeur3 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.labelValeur2 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.labelValeur1 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIALabel();
            this.quateviaTextboxValeur4 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre();
            this.quateviaTextboxValeur1 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre();
            this.quateviaTextboxValeur3 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre();
            this.quateviaTextboxValeur2 = new QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIATextboxNombre();
            this.panel1.SuspendLayout();
            this.panelDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBoxValeurs.SuspendLayout();
            this.SuspendLayout();
            // 
            // labTitre
            // 
            this.quateviaLabTitre.BackColor = System.Drawing.Color.Transparent;
            this.quateviaLabTitre.Size = new System.Drawing.Size(758, 50);
            // 
            // quateviaComboBoxFiltre
            // 
            this.quateviaComboBoxFiltre.Location = new System.Drawing.Point(254, 1);
            // 
            // quateviaButtonRechercher
            // 
            this.quateviaButtonRechercher.Location = new System.Drawing.Point(524, 2);
            this.quateviaButtonRechercher.Click += new System.EventHandler(this.quateviaButtonRechercher_QUATEVIAClick);
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaButtonValider.Location = new System.Drawing.Point(285, 242);
            this.quateviaButtonValider.TabIndex = 12;
            this.quateviaButtonValider.Click += new System.EventHandler(this.quateviaButtonValider_QUATEVIAClick);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaButtonAnnuler.Location = new System.Drawing.Point(389, 242);
            this.quateviaButtonAnnuler.TabIndex = 0;
            this.quateviaButtonAnnuler.TabStop = false;
            this.quateviaButtonAnnuler.Click += new System.EventHandler(this.quateviaButtonAnnuler_QUATEVIAClick);
            // 
            // QUATEVIATextbox
            // 
            this.QUATEVIATextbox.Location = new System.Drawing.Point(95, 46);
            this.QUATEVIATextbox.MaxLength = 10;
            this.QUATEVIATextbox.Size = new System.Drawing.Size(16, 20);
            this.QUATEVIATextbox.TabIndex = 2;
            this.QUATEVIATextbox.TabStop = false;
            this.QUATEVIATextbox.Visible = false;
            // 
            // QUATEVIAComboBox
            // 
            this.QUATEVIAComboBox.BackColor = System.Drawing.Color.Aqua;
            this.QUATEVIAComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.QUATEVIAComboBox.Location = new System.Drawing.Point(188, 45);
            this.QUATEVIAComboBox.Size = new System.Drawing.Size(344, 23);
            this.QUATEVIAComboBox.TabIndex = 1;
            // 
            // imageListSupp
            // 
            this.imageListSupp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSupp.ImageStream")));
            this.imageListSupp.Images.SetKeyName(0, "");
            // 
            // imageListModif
            // 
            this.imageListModif.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListModif.ImageStream")));
            this.imageListModif.Images.SetKeyName(0, "");
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(20, 47);
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.Text = "Référentiel :";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(-3, 247);
            this.label2.Size = new System.Drawing.Size(104, 32);
            this.label2.Text = "";
            this.label2.Visible = false;
            // 
            // textBoxRecherche
            // 
            this.textBoxRecherche.Location = new System.Drawing.Point(446, 2);
            this.textBoxRecherche.MaxLength = 20;
            this.textBoxRecherche.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRecherche_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 553);
            this.panel1.Size = new System.Drawing.Size(758, 27);
            // 
            // labelNbEnreg
            // 
            this.quateviaLabelNbResultats.Location = new System.Drawing.Point(614, 6);
            // 
            // panelDataGrid
            // 
            this.panelDataGrid.Location = new System.Drawing.Point(5, 340);
            this.panelDataGrid.Size = new System.Drawing.Size(746, 210);
            // 
            // _toolBar1
            // 
            this._toolBar1.Size = new System.Drawing.Size(160, 42);
            this._toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolBar1_ButtonClick);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.quateviaComboBoxCode);
            this.panel2.Controls.Add(this.labelEntete);
            this.panel2.Controls.Add(this.groupBoxValeurs);
            this.panel2.Controls.SetChildIndex(this.label2, 0);
            this.panel2.Controls.SetChildIndex(this.label1, 0);
            this.panel2.Controls.SetChildIndex(this.cmbPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.labelPeriode, 0);
            this.panel2.Controls.SetChildIndex(this.groupBoxValeurs, 0);
            this.panel2.Controls.SetChildIndex(this.labelEntete, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIATextbox, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.panel2.Controls.SetChildIndex(this.QUATEVIAComboBox, 0);
            this.panel2.Controls.SetChildIndex(this.quateviaComboBoxCode, 0);
            this.panel2.Size = new System.Drawing.Size(746, 285);
            // 
            // dataGridEx
            // 
            this.dataGridEx.Size = new System.Drawing.Size(742, 206);
            this.dataGridEx.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridEx_QUATEVIACellClick);
            // 
            // cmbPeriode
            // 
            this.cmbPeriode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbPeriode.Location = new System.Drawing.Point(583, 47);
            this.cmbPeriode.Size = new System.Drawing.Size(120, 23);
            this.cmbPeriode.TabIndex = 12;
            // 
            // labelPeriode
            // 
            this.labelPeriode.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPeriode.Location = new System.Drawing.Point(538, 49);
            // 
            // cmbPeriodeVisu
            // 
            this.quateviaCBPeriodeVisu.Location = new System.Drawing.Point(150, 0);
            this.quateviaCBPeriodeVisu.SelectedIndexChanged += new System.EventHandler(this.quateviaCBPeriodeVisu_QUATEVIASelectedIndexChanged);
            // 
            // lblPeriodeVisu
            // 
            this.labelPeriodeVisu.Location = new System.Drawing.Point(94, 0);
            // 
            // quateviaComboBoxCode
            // 
            this.quateviaComboBoxCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaComboBoxCode.Location = new System.Drawing.Point(97, 44);
            this.quateviaComboBoxCode.Name = "quateviaComboBoxCode";
            this.quateviaComboBoxCode.Size = new System.Drawing.Size(88, 23);
            this.quateviaComboBoxCode.TabIndex = 0;
            this.quateviaComboBoxCode.Text = TEXTE_CODE;
            // 
            // labelEntete
            // 
            this.labelEntete.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelEntete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEntete.ForeColor = System.Drawing.Color.Navy;
            this.labelEntete.Location = new System.Drawing.Point(3, -2);
            this.labelEntete.Name = "labelEntete";
            this.labelEntete.Size = new System.Drawing.Size(730, 40);
            this.labelEntete.TabIndex = 95;
            this.labelEntete.Text = "labelValeur1";
            this.labelEntete.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBoxValeurs
            // 
            this.groupBoxValeurs.Controls.Add(this.labelValeur4Suite);
            this.groupBoxValeurs.Controls.Add(this.labelValeur4);
            this.groupBoxValeurs.Controls.Add(this.labelValeur3);
            this.groupBoxValeurs.Controls.Add(this.labelValeur2);
            this.groupBoxValeurs.Controls.Add(this.labelValeur1);
            this.groupBoxValeurs.Controls.Add(this.quateviaTextboxValeur4);
            this.groupBoxValeurs.Controls.Add(this.quateviaTextboxValeur1);
            this.groupBoxValeurs.Controls.Add(this.quateviaTextboxValeur3);
            this.groupBoxValeurs.Controls.Add(this.quateviaTextboxValeur2);
            this.groupBoxValeurs.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxValeurs.Location = new System.Drawing.Point(40, 83);
            this.groupBoxValeurs.Name = "groupBoxValeurs";
            this.groupBoxValeurs.Size = new System.Drawing.Size(650, 150);
            this.groupBoxValeurs.TabIndex = 96;
            this.groupBoxValeurs.TabStop = false;
            this.groupBoxValeurs.Text = TEXTE_GROUPE;
            // 
            // labelValeur4Suite
            // 
            this.labelValeur4Suite.AutoSize = true;
            this.labelValeur4Suite.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelValeur4Suite.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelValeur4Suite.Location = new System.Drawing.Point(20, 124);
            this.labelValeur4Suite.Name = "labelValeur4Suite";
            this.labelValeur4Suite.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelValeur4Suite.Size = new System.Drawing.Size(168, 13);
            this.labelValeur4Suite.TabIndex = 0;
            this.labelValeur4Suite.Text = TEXTE_VALEUR4SUITE;
            // 
            // labelValeur4
            // 
            this.labelValeur4.AutoSize = true;
            this.labelValeur4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelValeur4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelValeur4.Location = new System.Drawing.Point(20, 111);
            this.labelValeur4.Name = "labelValeur4";
            this.labelValeur4.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.labelValeur4.Size = new System.Drawing.Size(376, 13);
            this.labelValeur4.TabIndex = 0;
            this.labelValeur4.Text = TEXTE_VALEUR4;
            // 
            // labelValeur3
            // 
            this.labelValeur3.AutoSize = true;
            this.labelValeur3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelValeur3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelValeur3.Location = new System.Drawing.Point(45, 70);
            this.labelValeur3.Name = "labelValeur3";
            this.labelValeur3.Size = new System.Drawing.Size(319, 13);
            this.labelValeur3.TabIndex = 0;
            this.labelValeur3.Text = TEXTE_VALEUR3;
            // 
            // labelValeur2
            // 
            this.labelValeur2.AutoSize = true;
            this.labelValeur2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelValeur2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelValeur2.Location = new System.Drawing.Point(45, 45);
            this.labelValeur2.Name = "labelValeur2";
            this.labelValeur2.Size = new System.Drawing.Size(321, 13);
            this.labelValeur2.TabIndex = 0;
            this.labelValeur2.Text = TEXTE_VALEUR2;
            // 
            // labelValeur1
            // 
            this.labelValeur1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.labelValeur1.AutoSize = true;
            this.labelValeur1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelValeur1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelValeur1.Location = new System.Drawing.Point(20, 25);
            this.labelValeur1.Name = "labelValeur1";
            this.labelValeur1.Size = new System.Drawing.Size(326, 13);
            this.labelValeur1.TabIndex = 0;
            this.labelValeur1.Text = TEXTE_VALEUR1;
            // 
            // quateviaTextboxValeur4
            // 
            this.quateviaTextboxValeur4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxValeur4.Location = new System.Drawing.Point(419, 117);
            this.quateviaTextboxValeur4.MaxLength = 10;
            this.quateviaTextboxValeur4.Name = "quateviaTextboxValeur4";
            this.quateviaTextboxValeur4.Size = new System.Drawing.Size(80, 20);
            this.quateviaTextboxValeur4.TabIndex = 5;
            this.quateviaTextboxValeur4.Text = "0";
            // 
            // quateviaTextboxValeur1
            // 
            this.quateviaTextboxValeur1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxValeur1.Location = new System.Drawing.Point(419, 16);
            this.quateviaTextboxValeur1.MaxLength = 10;
            this.quateviaTextboxValeur1.Name = "quateviaTextboxValeur1";
            this.quateviaTextboxValeur1.Size = new System.Drawing.Size(80, 20);
            this.quateviaTextboxValeur1.TabIndex = 2;
            this.quateviaTextboxValeur1.Text = "0";
            // 
            // quateviaTextboxValeur3
            // 
            this.quateviaTextboxValeur3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxValeur3.Location = new System.Drawing.Point(419, 67);
            this.quateviaTextboxValeur3.MaxLength = 10;
            this.quateviaTextboxValeur3.Name = "quateviaTextboxValeur3";
            this.quateviaTextboxValeur3.Size = new System.Drawing.Size(80, 20);
            this.quateviaTextboxValeur3.TabIndex = 3;
            this.quateviaTextboxValeur3.Text = "0";
            // 
            // quateviaTextboxValeur2
            // 
            this.quateviaTextboxValeur2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.quateviaTextboxValeur2.Location = new System.Drawing.Point(419, 43);
            this.quateviaTextboxValeur2.MaxLength = 10;
            this.quateviaTextboxValeur2.Name = "quateviaTextboxValeur2";
            this.quateviaTextboxValeur2.Size = new System.Drawing.Size(80, 20);
            this.quateviaTextboxValeur2.TabIndex = 3;
            this.quateviaTextboxValeur2.Text = "0";
            // 
            // Frmbphn_nbact
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(758, 579);
            this.Name = "Frmbphn_nbact";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frmbphn_nbact_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBoxValeurs.ResumeLayout(false);
            this.groupBoxValeurs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        #region Libellés et noms de champs
        private static readonly string NOMTABLE = StringResources.StringTable.OdhNTd3bZC(3786);
        private static readonly string TABLEAPPARIEMENT = StringResources.StringTable.OdhNTd3bZC(16568);
        private static readonly string NOMLIBELLE = StringResources.StringTable.OdhNTd3bZC(16596);
        private static readonly string CODEFORMAT = StringResources.StringTable.OdhNTd3bZC(16614);
        private static readonly string CHAMP_APPLICATION = StringResources.StringTable.OdhNTd3bZC(16636);
        private static readonly string CHAMP_FORMAT = StringResources.StringTable.OdhNTd3bZC(16652);
        private static readonly string CHAMP_VERSION = StringResources.StringTable.OdhNTd3bZC(16666);
        private static readonly string REQ_PERIODES = StringResources.StringTable.OdhNTd3bZC(16684);
        private static readonly string CHAMP_REFERENCE = StringResources.StringTable.OdhNTd3bZC(16774);
        private static readonly string CHAMP_LIBELLE = StringResources.StringTable.OdhNTd3bZC(16786);
        private static readonly string NOMPERIODEPRINC = StringResources.StringTable.OdhNTd3bZC(16804);
        private static readonly string BPHNNBACT = StringResources.StringTable.OdhNTd3bZC(23970);
        private static readonly string VSBPHNNBACT = StringResources.StringTable.OdhNTd3bZC(24044);
        private static readonly string NOMRESULTAT = StringResources.StringTable.OdhNTd3bZC(17442);
        private static readonly string NOMMODIF = StringResources.StringTable.OdhNTd3bZC(17460);
        private static readonly string NOMSUPPRIME = StringResources.StringTable.OdhNTd3bZC(17480);
        private static readonly string CHAMP_CODE = StringResources.StringTable.OdhNTd3bZC(17502);
        private static readonly string CHAMP_FICHIER = StringResources.StringTable.OdhNTd3bZC(17514);
        private static readonly string CHAMP_VALEUR1 = StringResources.StringTable.OdhNTd3bZC(24630);
        private static readonly string CHAMP_VALEUR2 = StringResources.StringTable.OdhNTd3bZC(24654);
        private static readonly string CHAMP_VALEUR3 = StringResources.StringTable.OdhNTd3bZC(24684);
        private static readonly string CHAMP_VALEUR4 = StringResources.StringTable.OdhNTd3bZC(24712);
        private static readonly string ENTETE_CODE = StringResources.StringTable.OdhNTd3bZC(17646);
        private static readonly string ENTETE_FICHIER = StringResources.StringTable.OdhNTd3bZC(17682);
        private static readonly string ENTETE_APPLICATION = StringResources.StringTable.OdhNTd3bZC(16516);
        private static readonly string ENTETE_FORMAT = StringResources.StringTable.OdhNTd3bZC(16536);
        private static readonly string ENTETE_VERSION = StringResources.StringTable.OdhNTd3bZC(16550);
        private static readonly string ENTETE_REFERENCE = StringResources.StringTable.OdhNTd3bZC(23948);
        private static readonly string ENTETE_VALEUR1 = StringResources.StringTable.OdhNTd3bZC(24746);
        private static readonly string ENTETE_VALEUR2 = StringResources.StringTable.OdhNTd3bZC(24836);
        private static readonly string ENTETE_VALEUR3 = StringResources.StringTable.OdhNTd3bZC(24912);
        private static readonly string ENTETE_VALEUR4 = StringResources.StringTable.OdhNTd3bZC(24990);
        private static readonly string RECH_APPLICATION = StringResources.StringTable.OdhNTd3bZC(16456);
        private static readonly string RECH_FORMAT = StringResources.StringTable.OdhNTd3bZC(16476);
        private static readonly string RECH_VERSION = StringResources.StringTable.OdhNTd3bZC(16494);
        private static readonly string RECH_REFERENCE = StringResources.StringTable.OdhNTd3bZC(23932);
        private static readonly string VSBPHNNBACTWADD = StringResources.StringTable.OdhNTd3bZC(25160);
        private static readonly string LIKEDEBUT = StringResources.StringTable.OdhNTd3bZC(18580);
        private static readonly string LIKEFIN = StringResources.StringTable.OdhNTd3bZC(18602);
        private static readonly string VSBPHNNBACTWHERE = StringResources.StringTable.OdhNTd3bZC(25566);
        private static readonly string TYPEIMAGE = StringResources.StringTable.OdhNTd3bZC(19286);
        private static readonly string MODIFIER = StringResources.StringTable.OdhNTd3bZC(19300);
        private static readonly string SUPPCONFIRMATION = StringResources.StringTable.OdhNTd3bZC(19314);
        private static readonly string CONFIRMATIONSUPP = StringResources.StringTable.OdhNTd3bZC(19424);
        private static readonly string NEW = StringResources.StringTable.OdhNTd3bZC(19474);
        private static readonly string MAJ = StringResources.StringTable.OdhNTd3bZC(19480);
        private static readonly string TEXTEAJOUT = StringResources.StringTable.OdhNTd3bZC(19494);
        private static readonly string FILTRE_DEBUT = StringResources.StringTable.OdhNTd3bZC(20422);
        private static readonly string FILTRE_JOINTURE = StringResources.StringTable.OdhNTd3bZC(20440);
        private static readonly string FILTRE_FORMAT = StringResources.StringTable.OdhNTd3bZC(20500);
        private static readonly string FILTRE_TABLE = StringResources.StringTable.OdhNTd3bZC(20524);
        private static readonly string FILTRE_VERSION = StringResources.StringTable.OdhNTd3bZC(20540);
        private static readonly string FILTRE_FIN = StringResources.StringTable.OdhNTd3bZC(20568);
        private static readonly string CHAMP_UNICITE = StringResources.StringTable.OdhNTd3bZC(20574);
        private static readonly string DDNONTROUVAJOUT = StringResources.StringTable.OdhNTd3bZC(20590);
        private static readonly string MESSAGEMODIFAYANTDONNEE = StringResources.StringTable.OdhNTd3bZC(20604);
        private static readonly string ERREURS = StringResources.StringTable.OdhNTd3bZC(1716);
        private static readonly string TEXTE_CODE = StringResources.StringTable.OdhNTd3bZC(26120);
        private static readonly string TEXTE_GROUPE = StringResources.StringTable.OdhNTd3bZC(26150);
        private static readonly string TEXTE_VALEUR1 = StringResources.StringTable.OdhNTd3bZC(26692);
        private static readonly string TEXTE_VALEUR2 = StringResources.StringTable.OdhNTd3bZC(26580);
        private static readonly string TEXTE_VALEUR3 = StringResources.StringTable.OdhNTd3bZC(26466);
        private static readonly string TEXTE_VALEUR4 = StringResources.StringTable.OdhNTd3bZC(26332);
        private static readonly string TEXTE_VALEUR4SUITE = StringResources.StringTable.OdhNTd3bZC(26270);
        #endregion

        #region Variables
        /// <summary>
        /// tagcol and tabfiltre must keep the same length and order. The search uses the filter
        /// combo's SelectedIndex, taken from tabfiltre, to index tagcol.
        /// </summary>
        private string[] tagcol = { RECH_APPLICATION, RECH_FORMAT, RECH_VERSION, RECH_REFERENCE };
        private string[] tabfiltre = { ENTETE_APPLICATION, ENTETE_FORMAT, ENTETE_VERSION, ENTETE_REFERENCE };

        private FICHSUP_T2A7.Classe.Util _oUtil;
        private string _PathApplication;
        private FICHSUP.BDD.DatabaseProcessor _oTrtBD;
        private string laction;
        private string application;
        private string nomF;
        private string format;
        private string version;
        private string periode;
        private string Bphncode;
        #endregion

        #region Code

        public Frmbphn_nbact()
        {
            try
            {
                //
                // Requis pour la prise en charge du Concepteur Windows Forms
                //
                InitializeComponent();
                _oUtil = new FICHSUP_T2A7.Classe.Util();
                _PathApplication = _oUtil._PathApplication;
                _oTrtBD = _oUtil._oTrtBD;
                System.Data.DataRow row = _oUtil.RechInfosFormat(NOMTABLE, string.Concat(_oUtil._PathApplication, System.Configuration.ConfigurationManager.AppSettings[TABLEAPPARIEMENT]), NOMLIBELLE, CODEFORMAT);
                // The fourth column of the format row gives the file key used later as an
                // appSettings key.
                nomF = row.ItemArray[3].ToString();
                application = _oTrtBD.RechBDDParamByNom(CHAMP_APPLICATION);
                format = _oTrtBD.RechBDDParamByNom(CHAMP_FORMAT);
                version = _oTrtBD.RechBDDParamByNom(CHAMP_VERSION);
                // The displayed period starts at the configured version, and the unfiltered search
                // uses it.
                _PERIODEVISU = version;

                _oUtil.Load2ComboBox(ref quateviaComboBoxCode, ref QUATEVIAComboBox,
                    BPHNNBACT, CHAMP_REFERENCE, CHAMP_LIBELLE);
                this.cmbPeriode = (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox)_oUtil.LoadRefBDFichSup(this.cmbPeriode, REQ_PERIODES, CHAMP_REFERENCE, CHAMP_LIBELLE);
                // Sets the initial period before the handler below is attached, so this assignment
                // does not overwrite version read from CHAMP_VERSION.
                cmbPeriode.SelectedValue = _oTrtBD.RechBDDParamByNom(NOMPERIODEPRINC);
                cmbPeriode.SelectedIndexChanged += new System.EventHandler(this.cmbPeriode_QUATEVIASelectedIndexChanged);

                // The form opens in read-only mode before the grid is filled.
                escape();
                consultBD();
            }
            catch { throw; }
        }

        private void consultBD()
        {
            try
            {
                // The finally block below restores the cursor even when the query fails.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                _sql = VSBPHNNBACT;
                dsQUATEVIA = QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SEL_DS(_sql, NOMRESULTAT);

                quateviaComboBoxFiltre.DataSource = tabfiltre;
                RemplirDataGridView(
                    dataGridEx,
                    dsQUATEVIA,
                    new string[] { NOMMODIF, NOMSUPPRIME, CHAMP_CODE, CHAMP_APPLICATION, CHAMP_FICHIER, CHAMP_FORMAT, CHAMP_VERSION, CHAMP_REFERENCE, CHAMP_VALEUR1, CHAMP_VALEUR2, CHAMP_VALEUR3, CHAMP_VALEUR4 },
                    new string[] { NOMMODIF, NOMSUPPRIME, ENTETE_CODE, ENTETE_APPLICATION, ENTETE_FICHIER, ENTETE_FORMAT, ENTETE_VERSION, ENTETE_REFERENCE, ENTETE_VALEUR1, ENTETE_VALEUR2, ENTETE_VALEUR3, ENTETE_VALEUR4 }
                );
                this.quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count.ToString() + " Résultat(s)";
                initZones();
            }
            catch (Exception er)
            {
                _oUtil.Exception(er);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void initZones()
        {
            // With no current row the fields go back to empty and zero, the same defaults
            // Validation uses for a new entry.
            if (dataGridEx.CurrentRow == null)
            {
                this.QUATEVIATextbox.Text = "";
                this.QUATEVIAComboBox.Text = "";
                this.quateviaTextboxValeur1.Text = "0";
                this.quateviaTextboxValeur2.Text = "0";
                this.quateviaTextboxValeur3.Text = "0";
                this.quateviaTextboxValeur4.Text = "0";
            }
            else
            {
                // Cell indexes follow the column order passed to RemplirDataGridView in consultBD:
                // 7 is CHAMP_REFERENCE and 8 to 11 are CHAMP_VALEUR1 to CHAMP_VALEUR4. Reordering
                // that array breaks these lookups.
                this.QUATEVIAComboBox.SelectedValue = dataGridEx.CurrentRow.Cells[7].Value.ToString();
                this.quateviaTextboxValeur1.Text = dataGridEx.CurrentRow.Cells[8].Value.ToString();
                this.quateviaTextboxValeur2.Text = dataGridEx.CurrentRow.Cells[9].Value.ToString();
                this.quateviaTextboxValeur3.Text = dataGridEx.CurrentRow.Cells[10].Value.ToString();
                this.quateviaTextboxValeur4.Text = dataGridEx.CurrentRow.Cells[11].Value.ToString();
            }
            // periode stays null until a row is clicked, and null concatenates as an empty string.
            this.labelEntete.Text = "Application : " + application + " / Format : " + format + " / Version : " + version + " / Période : " + periode + " ";
            this.labelEntete.Refresh();
        }

        public void RefreshDG()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Re-runs the last query stored in _sql. consultBD sets the first query, and a
                // search replaces it.
                dsQUATEVIA = QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SEL_DS(_sql, NOMRESULTAT);
                // Rebinds to the new table's view. The columns set up by RemplirDataGridView are
                // not rebuilt.
                dataGridEx.DataSource = dsQUATEVIA.Tables[0].DefaultView;

                quateviaLabelNbResultats.Text = dsQUATEVIA.Tables[0].Rows.Count.ToString() + " Résultat(s)";
            }
            catch (Exception er)
            {
                _oUtil.Exception(er);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void quateviaButtonRechercher_QUATEVIAClick(object sender, System.EventArgs e)
        {
            try
            {
                // Searches only when there is text and a filter is chosen. Otherwise every row of
                // the period is listed, ordered by Code.
                if (textBoxRecherche.Text != "" && quateviaComboBoxFiltre.SelectedItem.ToString() != string.Empty)
                {
                    _sql = VSBPHNNBACTWADD;
                    // SelectedIndex picks the matching search column from tagcol.
                    _sql += tagcol[quateviaComboBoxFiltre.SelectedIndex];
                    // Single quotes are doubled because the search text is concatenated into SQL
                    // as a quoted literal.
                    _sql += LIKEDEBUT + textBoxRecherche.Text.Replace("'", "''") + LIKEFIN;
                }
                else
                {
                    // The appended text closes a quoted literal, so the period is escaped the same
                    // way. A null period is treated as empty.
                    _sql = VSBPHNNBACTWHERE + (_PERIODEVISU ?? string.Empty).Replace("'", "''") + "' order by Code";
                }
                RefreshDG();
            }
            catch { throw; }
        }

        private void textBoxRecherche_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the search box acts like the search button.
                quateviaButtonRechercher_QUATEVIAClick(this, EventArgs.Empty);
            }
        }

        private void dataGridEx_QUATEVIACellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                string sValeurCellule = string.Empty;
                // Index -1 is the header row or header column. Such clicks leave sValeurCellule
                // empty, so the form falls through to escape().
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    dataGridEx.Select();
                    // Image cells hold a picture, not text, so the column tooltip is what
                    // identifies the modify or delete action.
                    if (dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].ValueType.Name == TYPEIMAGE)
                        sValeurCellule = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].OwningColumn.ToolTipText;
                    else
                        sValeurCellule = dataGridEx.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();

                    // Indexes 2 to 7 follow the same column order as in consultBD: code,
                    // application, file, format, version, reference. Bphncode is the key used by
                    // the delete and modify calls.
                    Bphncode = dataGridEx.Rows[e.RowIndex].Cells[2].Value.ToString();
                    application = dataGridEx.Rows[e.RowIndex].Cells[3].Value.ToString();
                    nomF = dataGridEx.Rows[e.RowIndex].Cells[4].Value.ToString();
                    format = dataGridEx.Rows[e.RowIndex].Cells[5].Value.ToString();
                    version = dataGridEx.Rows[e.RowIndex].Cells[6].Value.ToString();
                    periode = dataGridEx.Rows[e.RowIndex].Cells[7].Value.ToString();

                    initZones();

                    // This fires cmbPeriode_QUATEVIASelectedIndexChanged, which sets version again
                    // from the combo and rewrites the header label.
                    cmbPeriode.SelectedValue = version;
                }
                if (sValeurCellule == NOMMODIF)
                {
                    laction = MODIFIER;
                    Validation();
                }
                else if (sValeurCellule == NOMSUPPRIME)
                {
                    // Deletes only after the user answers OK. The row is matched on CHAMP_CODE
                    // alone.
                    if (MessageBox.Show(SUPPCONFIRMATION, CONFIRMATIONSUPP, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_SUPPRESSION(NOMTABLE, new string[] { CHAMP_CODE }, new string[] { Bphncode });
                        escape();
                        RefreshDG();
                    }
                }
                else
                {
                    escape();
                }

            }
            catch { throw; }
        }

        private void _toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (e.Button.Tag.ToString() == NEW)
            {
                laction = MAJ;
                Validation();
            }
        }

        private void Validation()
        {
            // A new entry starts from an empty reference and zero values. A modification keeps the
            // values already loaded by initZones.
            if (laction == MAJ)
            {
                this.quateviaButtonValider.Text = TEXTEAJOUT;
                this.QUATEVIATextbox.Text = "";
                this.QUATEVIAComboBox.Text = "";
                this.quateviaTextboxValeur1.Text = "0";
                this.quateviaTextboxValeur2.Text = "0";
                this.quateviaTextboxValeur3.Text = "0";
                this.quateviaTextboxValeur4.Text = "0";
            }
            else
            {
                this.quateviaButtonValider.Text = NOMMODIF;
            }
            // Opening the panel together with the buttons switches the form into entry mode.
            // escape() reverses all three.
            this.panel2.Enabled = true;
            this.quateviaButtonValider.Visible = true;
            this.quateviaButtonAnnuler.Visible = true;
            this.quateviaComboBoxCode.Focus();
        }

        private void escape()
        {
            // Disabling panel2 also turns off the Ctrl+S shortcut, which checks panel2.Enabled.
            this.panel2.Enabled = false;
            this.quateviaButtonValider.Visible = false;
            this.quateviaButtonAnnuler.Visible = false;
        }

        private void quateviaButtonValider_QUATEVIAClick(object sender, System.EventArgs e)
        {
            // Convert.ToString yields an empty string when no reference is selected.
            string[] tValeursUniques = new string[] { Convert.ToString(QUATEVIAComboBox.SelectedValue) };
            string[] tChampsUniques = new string[] { CHAMP_REFERENCE };
            string table = NOMTABLE;
            // nomF is used as an appSettings key. A missing key yields null, so only the
            // application path remains.
            string fichpath = _oUtil._PathApplication + System.Configuration.ConfigurationManager.AppSettings[nomF];
            // The uniqueness check is limited to the current format and version.
            string filtre = FILTRE_DEBUT + table + FILTRE_JOINTURE + table + FILTRE_FORMAT + format + FILTRE_TABLE + table + FILTRE_VERSION + version + FILTRE_FIN;
            try
            {
                // Validation runs first. If it throws, the catch below shows the message and
                // nothing is written.
                _oUtil.SaisieValide(fichpath, CreationMatriceBphn());
                // MAJ is the add mode set by the New button; any other laction is a modification.
                if (laction == MAJ)
                {
                    // Add and modify pass different last arguments: DDNONTROUVAJOUT here, and the
                    // edited row's code in the other branch.
                    _oUtil.TestUnicite(tChampsUniques, tValeursUniques, table, CHAMP_UNICITE, filtre, DDNONTROUVAJOUT);
                    QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_AJOUT(
                        NOMTABLE,
                        new string[] { CHAMP_APPLICATION, CHAMP_FICHIER, CHAMP_FORMAT, CHAMP_VERSION, CHAMP_REFERENCE, CHAMP_VALEUR1, CHAMP_VALEUR2, CHAMP_VALEUR3, CHAMP_VALEUR4 },
                        new string[]{application, nomF, format, version, QUATEVIAComboBox.SelectedValue.ToString(),
                            quateviaTextboxValeur1.Text,quateviaTextboxValeur2.Text,quateviaTextboxValeur3.Text,quateviaTextboxValeur4.Text});
                    // After an add the panel stays open with cleared fields, ready for the next
                    // entry.
                    Validation();
                    RefreshDG();
                }
                else
                {
                    _oUtil.TestUnicite(tChampsUniques, tValeursUniques, table, CHAMP_UNICITE, filtre, Bphncode);
                    // Only version, reference and the four values are updated. Application, file
                    // and format keep their stored values.
                    QUATEVIA.API.PP.UTILS.BD.AccesBD.do_REQ_MODIFICATION(
                        NOMTABLE,
                        new string[] { CHAMP_CODE },
                        new string[] { Bphncode },
                        new string[] { CHAMP_VERSION, CHAMP_REFERENCE, CHAMP_VALEUR1, CHAMP_VALEUR2, CHAMP_VALEUR3, CHAMP_VALEUR4 },
                        new string[]{version,QUATEVIAComboBox.SelectedValue.ToString(),
                            quateviaTextboxValeur1.Text,quateviaTextboxValeur2.Text,quateviaTextboxValeur3.Text, quateviaTextboxValeur4.Text }
                    );
                    // After a modification the edit panel closes.
                    escape();
                    RefreshDG();
                }
            }
            catch (Exception er)
            {
                // Any failure in validation, the uniqueness test or the database call ends here.
                // The base exception's message is shown to the user.
                MessageBox.Show(MESSAGEMODIFAYANTDONNEE + Environment.NewLine + er.GetBaseException().Message, ERREURS, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

        }

        private void quateviaButtonAnnuler_QUATEVIAClick(object sender, System.EventArgs e)
        {
            escape();
        }



        private void cmbPeriode_QUATEVIASelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Throws if nothing is selected. The exception is not caught here.
            version = cmbPeriode.SelectedValue.ToString();
            labelEntete.Text = "Application : " + application + " / Format : " + format + " / Version : " + version + " / Période : " + periode + " ";
        }

        private string CreationMatriceBphn()
        {
            // Never null here, so the concatenation below starts from an empty line.
            string sLigne = string.Empty;
            sLigne = sLigne 
                + application.PadRight(9)
                + nomF.PadRight(3)
                + format.PadRight(4)
                + version.PadRight(2);
            sLigne += QUATEVIAComboBox.SelectedValue.ToString().PadRight(4);
            // Builds the fixed-width line that SaisieValide checks before any write. The prefix is
            // 9+3+4+2+4 = 22 characters, left-aligned. Then come four values, each right-aligned
            // in 10, for 62 characters in all. For example, application "AB" becomes "AB" followed
            // by 7 spaces, and a value of "125" becomes 7 spaces followed by "125". PadRight and
            // PadLeft never truncate, so an over-long field pushes every later field to the right.
            // The value text boxes have MaxLength 10, which keeps typed values within their slot.
            sLigne += quateviaTextboxValeur1.Text.PadLeft(10);
            sLigne += quateviaTextboxValeur2.Text.PadLeft(10);
            sLigne += quateviaTextboxValeur3.Text.PadLeft(10);
            sLigne += quateviaTextboxValeur4.Text.PadLeft(10);
            return sLigne;
        }

        private void quateviaCBPeriodeVisu_QUATEVIASelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the displayed period re-runs the search. With an empty search box, that
            // lists every row of the new period.
            quateviaButtonRechercher_QUATEVIAClick(this, EventArgs.Empty);
        }

        private void Frmbphn_nbact_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.N)
            {
                // Ctrl+N goes through the same path as the toolbar New button.
                _toolBar1_ButtonClick(this._toolBar1, new ToolBarButtonClickEventArgs(this.toolBarButtonNouveau));
            }
            if (e.Control && e.KeyCode == Keys.S && this.panel2.Enabled)
            {
                // Ctrl+S saves only in entry mode, while the edit panel is open.
                quateviaButtonValider_QUATEVIAClick(this, EventArgs.Empty);
            }
            // F5 re-runs the current query without changing the search.
            if (e.KeyCode == Keys.F5)
            {
                RefreshDG();
            }
        }



        #endregion
    }
}
