using System;

namespace StringResources
{
    /// <summary>
    /// Table des chaînes du programme.
    /// La vraie table ne fait pas partie de ces sources : chaque accès lève une exception.
    /// </summary>
    public static class StringTable
    {
        #region Constantes
        private const string s_MSG_ABSENTE = "La table de chaînes du programme (StringResources.StringTable) ne fait pas partie de ces sources (chaîne n° {0}).";
        #endregion

        #region Accès aux chaînes
        public static string Get(int iNum)
        {
            throw new NotSupportedException(string.Format(s_MSG_ABSENTE, iNum));
        }

        public static string GetString(int iNum)
        {
            throw new NotSupportedException(string.Format(s_MSG_ABSENTE, iNum));
        }

        public static string OdhNTd3bZC(int iNum)
        {
            throw new NotSupportedException(string.Format(s_MSG_ABSENTE, iNum));
        }
        #endregion
    }
}
