/*
 * A form built on a data-grid base form that, once its layout is built, fills two period combo
 * boxes from the database and preselects in both the same stored parameter value. The second combo
 * box and its label are hidden by the layout code.
 */
using System.Data;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
	public class FrmGeneric : QUATEVIADesign.QUATEVIAFormDataGridView
	{
		private System.ComponentModel.IContainer components;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public FrmGeneric()
		{
			App.Startup.AppBootstrap.StartupHelper.Prepare();
			components = null;
			InitializeComponent();
            // Runs after InitializeComponent so cmbPeriode and quateviaCBPeriodeVisu already exist and
            // are configured before they are filled.
            ChargerPeriode();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ChargerPeriode()
		{
			try {
				FICHSUP_T2A7.Classe.Util util = new FICHSUP_T2A7.Classe.Util();
				FICHSUP.BDD.DatabaseProcessor trtBD = util._oTrtBD;
				this.cmbPeriode = (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox) util.LoadRefBDFichSup(this.cmbPeriode, StringResources.StringTable.GetString(16684), StringResources.StringTable.GetString(16774), StringResources.StringTable.GetString(16786));
				// The parameter is read once and applied to both combo boxes, so they start on the
				// same period.
				string periode = trtBD.RechBDDParamByNom(StringResources.StringTable.GetString(16804));
				this.cmbPeriode.SelectedValue = periode;
				// Uses the same last two arguments as the first combo but a different first one.
				this.quateviaCBPeriodeVisu = (QUATEVIA.API.PP.UTILS.DESIGN.QUATEVIAComboBox) util.LoadRefBDFichSup(this.quateviaCBPeriodeVisu, StringResources.StringTable.GetString(28820), StringResources.StringTable.GetString(16774), StringResources.StringTable.GetString(16786));
				this.quateviaCBPeriodeVisu.SelectedValue = periode;
			}
			catch {
				// Rethrows unchanged, so any load failure escapes the constructor and the form is
				// not created.
				throw;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGeneric));
			this.panel1.SuspendLayout();
			this.panelDataGrid.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).BeginInit();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListSupp
			// 
			this.imageListSupp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringResources.StringTable.GetString(19526))));
			this.imageListSupp.Images.SetKeyName(0, "");
			// 
			// imageListModif
			// 
			this.imageListModif.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringResources.StringTable.GetString(19580))));
			this.imageListModif.Images.SetKeyName(0, "");
			// 
			// quateviaCBPeriodeVisu
			// 
			this.quateviaCBPeriodeVisu.Text = "";
			this.quateviaCBPeriodeVisu.Visible = false;
			// 
			// labelPeriodeVisu
			// 
			this.labelPeriodeVisu.Visible = false;
			// 
			// FrmGeneric
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(672, 461);
			this.Name = StringResources.StringTable.GetString(28910);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panelDataGrid.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dsQUATEVIA)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
