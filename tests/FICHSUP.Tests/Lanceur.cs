using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using FICHSUP_T2A7;

namespace FICHSUP.Tests
{
    /// <summary>
    /// Sous l'hôte de test, Application.ExecutablePath désigne l'hôte et non le répertoire des
    /// fichiers livrés : les tests qui démarrent le programme le font dans un processus à part,
    /// lancé sur cet exécutable de test. Lanceur construit la fenêtre principale sur le répertoire
    /// de travail donné et écrit les menus visibles, un par ligne.
    /// </summary>
    public static class Lanceur
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = args[0];
            using (MenuPrincipal oMenu = new MenuPrincipal())
            {
                foreach (FieldInfo oChamp in typeof(MenuPrincipal).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
                {
                    MenuItem oItem = oChamp.GetValue(oMenu) as MenuItem;
                    if (oItem != null && oItem.Visible)
                        Console.WriteLine(oChamp.Name);
                }
            }
        }

        /// <summary>
        /// Démarre le programme sur sRepertoire et rend les menus visibles (délai dépassé : échec)
        /// </summary>
        public static string[] MenusVisibles(string sRepertoire)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FICHSUP.Tests.exe") + "\" \"" + sRepertoire + "\"");
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardOutput = true;
            using (Process oProcessus = Process.Start(oInfo))
            {
                System.Threading.Tasks.Task<string> oSortie = oProcessus.StandardOutput.ReadToEndAsync();
                if (!oProcessus.WaitForExit(60000))
                {
                    oProcessus.Kill();
                    throw new TimeoutException("Le démarrage ne s'est pas terminé (message affiché ?)");
                }
                return oSortie.Result.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
