// SQUELETTE TEMPORAIRE (à remplacer par les vraies classes puis à supprimer)
namespace Quatevia.Outils.ParamRep { public class ParamRepertoire {} }
namespace Quatevia.Outils.ParamRep.Properties { public class Settings {} }
namespace Quatevia.Outils.Format { public class CCtrlFmtFicSep {} }
namespace Quatevia.ControlFiness { public class CtrlFinessSrv {} }
namespace Quatevia.ControlIntegrite { public class ControlIntegrite {} }
namespace Quatevia.ePOP3 { public class Basket {} public class ePOPArchive {} public class EPOPClientConfiguration {} }
namespace ePOP { public class IniFile {} }
namespace nsApropos { public class Apropos {} }
namespace QUATEVIA.API.PP.UTILS.BD { public class BDLib {} }
