// Stand-in (stubs/) : la signature, l'identification e-PMSI et la transmission des paniers ePOP
// appartiennent au serveur e-PMSI, absent ici. Rien n'est signé ni transmis : la transmission
// lève une exception qui le dit, et l'écran d'export l'affiche.
using System;

namespace Quatevia.ePOP3
{
    public partial class Basket
    {
        public static void CalculateEpopSigning() { }
    }

    public class EPOPClientConfiguration
    {
        public string EpmsiUser { get; set; }
        public string EpmsiPassword { get; set; }

        public void LoadFromFile() { }
    }
}

namespace Quatevia.ePOP3.UI
{
    public static class EPMSILoginForm
    {
        // Pas d'identification : identifiant et mot de passe restent vides
        public static void Identify(ref string sLogin, ref string sPassword) { }
    }

    public static class ClientTransmitter
    {
        public static void TransmitBasket(Basket oPanier, EPOPClientConfiguration oConfiguration)
        {
            throw new NotSupportedException("La transmission e-PMSI n'est pas disponible : aucun serveur e-PMSI n'est joignable.");
        }
    }
}
