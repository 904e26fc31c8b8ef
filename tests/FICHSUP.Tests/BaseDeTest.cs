using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

// Les réglages (répertoire de travail) et la base d'AccesBD sont statiques : un test à la fois
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FICHSUP.Tests
{
    /// <summary>
    /// Répertoire de travail temporaire (cinq sous-répertoires et base SQLite), choisi comme
    /// répertoire de travail de l'application
    /// </summary>
    internal static class BaseDeTest
    {
        public static readonly string[] SousRepertoires = { "FichierAImporter", "FichiersGeneres", "Reference", "ResultatETL", "Temp" };

        public static string Creer(string sSql)
        {
            string sRepertoire = Path.Combine(Path.GetTempPath(), "fichsup_" + Guid.NewGuid().ToString("N"));
            foreach (string sSous in SousRepertoires)
                Directory.CreateDirectory(Path.Combine(sRepertoire, sSous));
            string sBase = (sRepertoire + ConfigurationManager.AppSettings["NomBase"]).Replace('\\', '/');
            SqliteConnection.CreateFile(sBase);
            using (SqliteConnection oConnexion = new SqliteConnection("Data Source=" + sBase))
            using (SqliteCommand oCommande = new SqliteCommand(sSql, oConnexion))
            {
                oConnexion.Open();
                oCommande.ExecuteNonQuery();
            }
            Quatevia.Outils.ParamRep.Properties.Settings.Default.RepertoireTravail = sRepertoire;
            return sRepertoire;
        }

        /// <summary>
        /// La base livrée avec le programme (FICHSUP/Base/FICHSUP.sql)
        /// </summary>
        public static string CreerDepuisBaseLivree()
        {
            return Creer(File.ReadAllText(Path.Combine(DossierProgramme(), "Base", "FICHSUP.sql")));
        }

        public static string DossierProgramme()
        {
            DirectoryInfo oDossier = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(oDossier.FullName, "FICHSUP", "FICHSUP.csproj")))
                oDossier = oDossier.Parent;
            return Path.Combine(oDossier.FullName, "FICHSUP");
        }

        /// <summary>
        /// Sous Mono, Application.ExecutablePath est le premier argument du processus, ici l'hôte de
        /// test : le temps d'un test, il désigne le FICHSUP.exe copié à côté des tests, avec Config/
        /// et Finess.db, comme au démarrage du programme
        /// </summary>
        public sealed class ExecutableDuProgramme : IDisposable
        {
            [DllImport("__Internal")]
            private static extern int mono_runtime_set_main_args(int argc, string[] argv);

            private readonly string[] _tArgs = Environment.GetCommandLineArgs();

            public ExecutableDuProgramme()
            {
                string[] tArgs = (string[])_tArgs.Clone();
                tArgs[0] = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FICHSUP.exe");
                mono_runtime_set_main_args(tArgs.Length, tArgs);
            }

            public void Dispose()
            {
                mono_runtime_set_main_args(_tArgs.Length, _tArgs);
            }
        }

        /// <summary>
        /// Lance l'action ; chaque boîte de message reçoit la réponse dReponse et son texte est rendu
        /// </summary>
        public static List<string> Repondre(DialogResult dReponse, Action oAction)
        {
            List<string> lMessages = new List<string>();
            Timer oMinuterie = new Timer { Interval = 100 };
            oMinuterie.Tick += (s, e) =>
            {
                Form oBoite = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (oBoite == null) return;
                lMessages.Add((string)oBoite.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oBoite));
                oBoite.DialogResult = dReponse;
            };
            oMinuterie.Start();
            try
            {
                oAction();
            }
            finally
            {
                oMinuterie.Dispose();
            }
            return lMessages;
        }

        public static object Scalaire(string sRequete)
        {
            return new QUATEVIA.API.PP.UTILS.BD.AccesBD().doREQ_SEL(sRequete);
        }
    }
}
