/// <summary>
/// Minigame parameters that only pass the fixed identifier "WhatHasChanged" to the MinigameParams
/// base constructor.
/// </summary>
public class ChaseTheNumbersGameParams : MinigameParams
{
    public ChaseTheNumbersGameParams() : base("WhatHasChanged") {}
}
