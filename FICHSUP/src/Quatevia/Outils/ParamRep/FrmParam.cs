/*
 * Dialog that edits the work and backup directories kept in the user settings. The constructor
 * fills both boxes from the settings. Each "..." button opens a folder picker that starts from its
 * box's text. Valider writes both boxes back and saves before closing, and Annuler closes without
 * saving.
 */
using System;
using System.Windows.Forms;

namespace Quatevia.Outils.ParamRep
{
    /// <summary>
    /// Choix du répertoire de travail et du répertoire de sauvegarde
    /// </summary>
    public class FrmParam : Form
    {
        #region Déclarations
        private Label lblTravail;
        private TextBox txtRepertoireTravail;
        private Button btnParcourirTravail;
        private Label lblSauvegarde;
        private TextBox txtRepertoireSauvegarde;
        private Button btnParcourirSauvegarde;
        private Button btnValider;
        private Button btnAnnuler;
        #endregion

        public FrmParam()
        {
            InitializeComponent();
            txtRepertoireTravail.Text = Properties.Settings.Default.RepertoireTravail;
            txtRepertoireSauvegarde.Text = Properties.Settings.Default.RepertoireSauvegarde;
        }

        private void InitializeComponent()
        {
            lblTravail = new Label { Text = "Répertoire de travail :", Location = new System.Drawing.Point(12, 15), AutoSize = true };
            txtRepertoireTravail = new TextBox { Name = "txtRepertoireTravail", Location = new System.Drawing.Point(12, 35), Width = 380 };
            btnParcourirTravail = new Button { Text = "...", Location = new System.Drawing.Point(398, 33), Width = 30 };
            lblSauvegarde = new Label { Text = "Répertoire de sauvegarde :", Location = new System.Drawing.Point(12, 65), AutoSize = true };
            txtRepertoireSauvegarde = new TextBox { Name = "txtRepertoireSauvegarde", Location = new System.Drawing.Point(12, 85), Width = 380 };
            btnParcourirSauvegarde = new Button { Text = "...", Location = new System.Drawing.Point(398, 83), Width = 30 };
            btnValider = new Button { Name = "btnValider", Text = "Valider", Location = new System.Drawing.Point(272, 120) };
            btnAnnuler = new Button { Text = "Annuler", Location = new System.Drawing.Point(353, 120) };
            btnParcourirTravail.Click += delegate { Parcourir(txtRepertoireTravail); };
            btnParcourirSauvegarde.Click += delegate { Parcourir(txtRepertoireSauvegarde); };
            btnValider.Click += new EventHandler(btnValider_Click);
            btnAnnuler.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { lblTravail, txtRepertoireTravail, btnParcourirTravail, lblSauvegarde, txtRepertoireSauvegarde, btnParcourirSauvegarde, btnValider, btnAnnuler });
            ClientSize = new System.Drawing.Size(440, 155);
            Text = "Répertoire de travail";
        }

        private void Parcourir(TextBox oTexte)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            // The picker starts at the path already typed. The box changes only when the user
            // confirms with OK.
            dlg.SelectedPath = oTexte.Text;
            if (dlg.ShowDialog() == DialogResult.OK)
                oTexte.Text = dlg.SelectedPath;
        }

        private void btnValider_Click(object sender, EventArgs e)
        {
            // Pris en compte au prochain démarrage de l'application
            Properties.Settings.Default.RepertoireTravail = txtRepertoireTravail.Text;
            Properties.Settings.Default.RepertoireSauvegarde = txtRepertoireSauvegarde.Text;
            Properties.Settings.Default.Save();
            Close();
        }
    }
}
