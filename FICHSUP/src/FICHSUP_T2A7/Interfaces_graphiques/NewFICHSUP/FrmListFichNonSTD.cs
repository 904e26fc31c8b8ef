/*
 * Lists files in a checkable list and saves the user's selection. On load, a Util helper fills the
 * list, passing the bSTC flag. On validation, each checked entry is cut down to the text before "
 * -", and the resulting array goes to the same helper's save method with that flag. The form then
 * disposes itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using Quatevia.ePOP3;
using FICHSUP_T2A7.Classe;


using QUATEVIADesign;

namespace FICHSUP_T2A7.Interfaces_graphiques.NewFICHSUP
{
    public class FrmListFichNonSTD : QUATEVIADesign.FrmFS
    {
        #region Declaration
        //Mes declarations.
        private System.Windows.Forms.CheckedListBox chklstFic;
        private System.Windows.Forms.Label labSelect;
        private System.Windows.Forms.Label labDeselect;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from the finalizer,
        /// then lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Demarrage Fenetre Configuration STC
        /// <summary>
        /// One helper instance serves both loading and saving, so both calls go through the same
        /// object.
        /// </summary>
        private Classe.Util _U;
        //*******************************************************
        public FrmListFichNonSTD()
        {
            InitializeComponent();
            // Created after InitializeComponent, before Load fires, so the Load handler can use
            // it.
            _U = new Classe.Util();
        }
        //*******************************************************
        private void FrmListFichNonSTD_Load(object sender, EventArgs e)
        {
            //*******************************************************
            _U.ChargementLstFic(ref chklstFic, bSTC);
        }
        //*******************************************************
        #endregion

        #region Fonction
        private void quateviaButtonValider_Click(object sender, EventArgs e)
        {
            try
            {
                string psPath;
                // Sized to the checked count. If nothing is checked, an empty array is still
                // saved.
                string[] psListe = new string[chklstFic.CheckedItems.Count];
                for (int piBcl = 0; piBcl < chklstFic.CheckedItems.Count; piBcl++)
                {
                    psPath = chklstFic.CheckedItems[piBcl].ToString();
                    // "C:\a.txt - x" becomes "C:\a.txt". Without " -", IndexOf returns -1 and
                    // Substring throws, skipping the save.
                    psPath = psPath.Substring(0, psPath.IndexOf(" -"));
                    psListe[piBcl] = psPath;
                }

                //*******************************************************
                _U.SauvListFicCfg(psListe, bSTC);
                //*******************************************************

                this.Dispose();
            }
            catch
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        //*******************************************************
        private void labSelect_Click(object sender, EventArgs e)
        {
            // Checks every item by index, checked or not.
            for (int piBcl=0;piBcl<chklstFic.Items.Count; piBcl++)
            {
                chklstFic.SetItemChecked(piBcl, true);
            }
        }
        //*******************************************************
        private void labDeselect_Click(object sender, EventArgs e)
        {
            // Clears every check mark the same way.
            for (int piBcl = 0; piBcl < chklstFic.Items.Count; piBcl++)
            {
                chklstFic.SetItemChecked(piBcl, false);
            }
        }
        #endregion

        #region Web Form Designer generated code
        //*******************************************************
        private void InitializeComponent()
        {
            this.chklstFic = new System.Windows.Forms.CheckedListBox();
            this.labSelect = new System.Windows.Forms.Label();
            this.labDeselect = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Location = new System.Drawing.Point(96, 304);
            this.quateviaButtonValider.Name = "quateviaButtonValider";
            this.quateviaButtonValider.Click += new System.EventHandler(this.quateviaButtonValider_Click);
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Location = new System.Drawing.Point(200, 304);
            this.quateviaButtonAnnuler.Name = "quateviaButtonAnnuler";
            // 
            // quateviaLabelTitre
            // 
            this.quateviaLabelTitre.Name = "quateviaLabelTitre";
            this.quateviaLabelTitre.Size = new System.Drawing.Size(440, 24);
            // 
            // chklstFic
            // 
            this.chklstFic.CheckOnClick = true;
            this.chklstFic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chklstFic.Location = new System.Drawing.Point(5, 24);
            this.chklstFic.Name = "chklstFic";
            this.chklstFic.Size = new System.Drawing.Size(416, 244);
            this.chklstFic.TabIndex = 73;
            // 
            // labSelect
            // 
            this.labSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labSelect.ForeColor = System.Drawing.Color.Blue;
            this.labSelect.Location = new System.Drawing.Point(3, 278);
            this.labSelect.Name = "labSelect";
            this.labSelect.Size = new System.Drawing.Size(100, 16);
            this.labSelect.TabIndex = 74;
            this.labSelect.Text = "Sélectioner tout";
            this.labSelect.Click += new System.EventHandler(this.labSelect_Click);
            // 
            // labDeselect
            // 
            this.labDeselect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDeselect.ForeColor = System.Drawing.Color.Blue;
            this.labDeselect.Location = new System.Drawing.Point(116, 278);
            this.labDeselect.Name = "labDeselect";
            this.labDeselect.Size = new System.Drawing.Size(100, 16);
            this.labDeselect.TabIndex = 74;
            this.labDeselect.Text = "désélectioner tous";
            this.labDeselect.Click += new System.EventHandler(this.labDeselect_Click);
            // 
            // FrmListFichNonSTD
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(440, 341);
            this.Controls.Add(this.labSelect);
            this.Controls.Add(this.chklstFic);
            this.Controls.Add(this.labDeselect);
            this.MaximumSize = new System.Drawing.Size(448, 368);
            this.MinimumSize = new System.Drawing.Size(448, 368);
            this.Name = "FrmListFichNonSTD";
            this.Load += new System.EventHandler(this.FrmListFichNonSTD_Load);
            this.Controls.SetChildIndex(this.labDeselect, 0);
            this.Controls.SetChildIndex(this.quateviaButtonAnnuler, 0);
            this.Controls.SetChildIndex(this.quateviaButtonValider, 0);
            this.Controls.SetChildIndex(this.quateviaLabelTitre, 0);
            this.Controls.SetChildIndex(this.chklstFic, 0);
            this.Controls.SetChildIndex(this.labSelect, 0);
            this.ResumeLayout(false);

        }
        //*******************************************************
        private bool bSTC; //si fenetre config STC
        #endregion
    }
}
