/*
 * User-scoped settings holding the work and backup directory paths, both empty by default. Default
 * returns one synchronized instance, and each property reads or writes its named entry in the base
 * settings store, so one Save on that instance persists both.
 */
using System.Configuration;

namespace Quatevia.Outils.ParamRep.Properties
{
    /// <summary>
    /// Paramètres utilisateur des répertoires (travail et sauvegarde).
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        private static Settings s_oDefault = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return s_oDefault; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepertoireTravail
        {
            get { return (string)this["RepertoireTravail"]; }
            set { this["RepertoireTravail"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string RepertoireSauvegarde
        {
            get { return (string)this["RepertoireSauvegarde"]; }
            set { this["RepertoireSauvegarde"] = value; }
        }
    }
}
