/*
 * Contract for running, stopping and clearing light sequences, raising events while doing so.
 */
using System.Collections.Generic;
using ValleRia.Events;

public interface ILightSequence : IEventDispatcher
{
    void Run(IEnumerable<ILightSprite> _lights);

    void Stop();

    void Clear();
}
