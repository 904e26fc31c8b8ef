/*
 * Base window with a bold, centred title docked at the top and Valider / Annuler buttons anchored
 * to the bottom. Only Annuler carries a dialog result; Valider has none here.
 */
using System.Drawing;
using System.Windows.Forms;
using QUATEVIA.API.PP.UTILS.DESIGN;

namespace QUATEVIADesign
{
    /// <summary>
    /// Fenêtre de base : titre en haut, boutons Valider / Annuler en bas.
    /// </summary>
    public class FrmFS : Form
    {
        #region Declaration des composants graphiques
        // Info-bulle partagée par les fenêtres
        public static ToolTip toolTip1 = new ToolTip();

        public QUATEVIALabel quateviaLabelTitre;
        public QUATEVIAButton quateviaButtonValider;
        public QUATEVIAButton quateviaButtonAnnuler;
        #endregion

        #region Constructeur
        public FrmFS()
        {
            // The public fields stay null until this call has created the controls.
            InitializeComponent();
        }
        #endregion

        #region Code généré par le Concepteur Windows Form
        private void InitializeComponent()
        {
            this.quateviaLabelTitre = new QUATEVIALabel();
            this.quateviaButtonValider = new QUATEVIAButton();
            this.quateviaButtonAnnuler = new QUATEVIAButton();
            this.SuspendLayout();
            // 
            // quateviaLabelTitre
            // 
            this.quateviaLabelTitre.Dock = DockStyle.Top;
            this.quateviaLabelTitre.Font = new Font("Arial", 12F, FontStyle.Bold);
            this.quateviaLabelTitre.Name = "quateviaLabelTitre";
            this.quateviaLabelTitre.Size = new Size(440, 24);
            this.quateviaLabelTitre.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // quateviaButtonValider
            // 
            this.quateviaButtonValider.Anchor = AnchorStyles.Bottom;
            this.quateviaButtonValider.Location = new Point(120, 304);
            this.quateviaButtonValider.Name = "quateviaButtonValider";
            this.quateviaButtonValider.Size = new Size(88, 28);
            this.quateviaButtonValider.Text = "&Valider";
            // 
            // quateviaButtonAnnuler
            // 
            this.quateviaButtonAnnuler.Anchor = AnchorStyles.Bottom;
            this.quateviaButtonAnnuler.Location = new Point(232, 304);
            this.quateviaButtonAnnuler.Name = "quateviaButtonAnnuler";
            this.quateviaButtonAnnuler.Size = new Size(88, 28);
            this.quateviaButtonAnnuler.Text = "&Annuler";
            // Annuler ferme la fenêtre ouverte en boîte de dialogue
            this.quateviaButtonAnnuler.DialogResult = DialogResult.Cancel;
            // 
            // FrmFS
            // 
            this.ClientSize = new Size(440, 344);
            this.Controls.Add(this.quateviaLabelTitre);
            this.Controls.Add(this.quateviaButtonValider);
            this.Controls.Add(this.quateviaButtonAnnuler);
            this.Name = "FrmFS";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
