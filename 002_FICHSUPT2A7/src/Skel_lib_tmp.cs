// SQUELETTE TEMPORAIRE (à remplacer par les vraies classes puis à supprimer)
namespace FICHSUP_T2A7.Properties { public class Settings {} }
