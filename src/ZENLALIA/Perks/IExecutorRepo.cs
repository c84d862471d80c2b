/*
 * Maps a perk effect to its executor and receives minigame and play session start notifications.
 */
namespace ZENLALIA.Perks
{
    public interface IExecutorRepo
    {
        IEffectExecutor GetExecutorForEffect(AbstractPerkEffect _effect);
        void HandleMinigameStart();
        void HandlePlaySessionStart();
    }
}
