namespace App.Startup.AppBootstrap
{
    /// <summary>
    /// Préparation au démarrage, liée à la table de chaînes du programme (absente de ces sources).
    /// </summary>
    public static class StartupHelper
    {
        /// <summary>
        /// Ne fait rien : la préparation d'origine ne fait pas partie de ces sources.
        /// </summary>
        public static void Prepare()
        {
        }
    }
}
