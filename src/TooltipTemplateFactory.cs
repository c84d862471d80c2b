/*
 * Maps a TooltipType to a cached ITooltipTemplate that builds the tooltip text, creating the
 * template on first request. Caching is per enum value, so Default and Insane both use
 * DefaultTooltipTemplate but get separate instances. Unknown values log an error and receive a
 * default template cached under that value, so the error is logged on every call, but a new
 * template is created only once.
 */
using System.Collections.Generic;

public static class TooltipTemplateFactory
{
    private static IDictionary<TooltipType, ITooltipTemplate> m_cachedTemplates;

    static TooltipTemplateFactory()
    {
        m_cachedTemplates = new Dictionary<TooltipType, ITooltipTemplate>();
    }

    public static ITooltipTemplate CreateTemplate(TooltipType _type)
    {
        switch (_type)
        {
            case TooltipType.Default:
                return GetOrCreate<DefaultTooltipTemplate>(_type);
            case TooltipType.PetbotNextRankRequirements:
                return GetOrCreate<PetbotNextRankRequirementsTemplate>(_type);
            case TooltipType.Percentile:
                return GetOrCreate<PercentileTemplate>(_type);
            case TooltipType.Accuracy:
                return GetOrCreate<AccuracyTemplate>(_type);
            case TooltipType.DifficultyRank:  
                return GetOrCreate<SkillRankTemplate>(_type);
            case TooltipType.InventorySlotUnoccupied:
                return GetOrCreate<InventorySlotUnoccupiedTemplate>(_type);
            case TooltipType.SkillIndex:
                return GetOrCreate<SkillIndexTemplate>(_type);
            case TooltipType.Insane:
                return GetOrCreate<DefaultTooltipTemplate>(_type);
        }

        ValleRia.Logging.Logger.Error("No tooltip template found for type " + _type + ". Returning default.", null);
        return GetOrCreate<DefaultTooltipTemplate>(_type);
    }

    private static ITooltipTemplate GetOrCreate<T>(TooltipType _type) where T : ITooltipTemplate, new()
    {
        ITooltipTemplate template;

        if (!m_cachedTemplates.TryGetValue(_type, out template))
        {
            template = new T();
            m_cachedTemplates.Add(_type, template);
        }

        // The cast always holds, because each key is only ever stored with the same T.
        return (T)template;
    }
}
