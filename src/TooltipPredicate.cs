/*
 * Maps a DisplayPredicate value to a shared ITooltipPredicate instance, creating it on first
 * request and caching it by enum value. Unknown values log an error and fall back to the
 * always-show predicate, which is then cached under that unknown value. TooltipPredicate itself
 * has no members.
 */
using System.Collections.Generic;

public class TooltipPredicate 
{
    
}

public static class TooltipPredicateFactory
{
    private static IDictionary<DisplayPredicate, ITooltipPredicate>   m_cachedPredicates;

    static TooltipPredicateFactory()
    {
        m_cachedPredicates = new Dictionary<DisplayPredicate, ITooltipPredicate>();
    }

    public static ITooltipPredicate CreatePredicate(DisplayPredicate _type)
    {
        switch (_type)
        {
            case DisplayPredicate.Never:
                return GetOrCreate<TooltipPredicateNever>(_type);
            case DisplayPredicate.Always:
                return GetOrCreate<TooltipPredicateAlways>(_type);
            case DisplayPredicate.InsaneReached:
                return GetOrCreate<TooltipPredicateInsane>(_type);
            case DisplayPredicate.InventorySlotUnoccupied:
                return GetOrCreate<TooltipPredicateUnoccupiedInventorySlot>(_type);

        }

        ValleRia.Logging.Logger.Error("No tooltip predicate found for type " + _type + ". Returning default (always).", null);
        return GetOrCreate<TooltipPredicateAlways>(_type);
    }

    private static ITooltipPredicate GetOrCreate<T>(DisplayPredicate _type) where T : ITooltipPredicate, new()
    {
        ITooltipPredicate predicate;

        if (!m_cachedPredicates.TryGetValue(_type, out predicate))
        {
            predicate = new T();
            m_cachedPredicates.Add(_type, predicate);
        }

        // The cast cannot fail, because each key is only ever stored with the same T.
        return (T)predicate;
    }
}
