/*
 * Contract for choosing a subset of light sprites from a full list.
 */
using System.Collections.Generic;

public interface ILightCollectionSelector
{
    IList<ILightSprite> SelectLights(IList<ILightSprite> _allLights);
}
