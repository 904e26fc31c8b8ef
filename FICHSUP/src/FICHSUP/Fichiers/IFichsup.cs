namespace FICHSUP.Fichiers
{
    /// <summary>
    /// Noms des tables des fichiers FICHSUP
    /// </summary>
    public static class IFichsup
    {
        public const string sNOM_TBL_ME = "ME";
    }
}
