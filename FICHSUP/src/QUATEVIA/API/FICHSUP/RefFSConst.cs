/*
 * Declares six conditional-compilation symbols, then a PMSI field label and a list of reference
 * table names, both shared as static fields.
 */
#define refIVG
#define refATU
#define refMon
#define refExtSpe
#define refNGAP
#define refBHN

using System;

namespace QUATEVIA.API.FICHSUP {
    public class RefFSConst {
        //changer si changement PMSI
        public static string ChampPMSI = "MCO ex-DG";

        /// <summary>
        /// Holds nine names, and REF_CCAM, REF_DMI and REF_FTN have no matching symbol among the
        /// defines above.
        /// </summary>
        public static String[] ListOfRef = { "REF_EXTSPEC", "REF_ATU", "REF_CCAM", "REF_DMI", "REF_FTN", "REF_IVG"
                                               , "REF_MON", "REF_NGAP", "REF_BHN" };
    }
}
