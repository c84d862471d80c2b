/*
 * Enumerates the reasons a minigame is or is not available, and a two-value availability flag
 * whose default is NotAvailable.
 */
using ZENLALIA.Content;

namespace ZENLALIA
{
    public enum MinigameAvailabilityReason
    {
        NotAvailable,
        NotAvailablePremiumOnly,
        Energized,
        MegaCapsule,
        NoEnergyRequired,
        PremiumVoucher,
        FreeTempEnergyPass,
        TempEnergyPass,
        TempPremiumPass,
        EternalHeart
    }

    public enum MinigameAvailability
    {
        NotAvailable,
        Available
    }
}
