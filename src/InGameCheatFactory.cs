/*
 * Creates a new GameObject carrying an InGameCheatMenu, passes the gradual-answer flag to it, and
 * returns the menu as its two-way event interface.
 */
using ValleRia;
using ValleRia.Events;
using UnityEngine;

public static class InGameCheatFactory
{
    public static IEventTwoWayComm Create(bool _answerIsGradual)
    {
        GameObject go = new GameObject("InGameDevMenu");
        InGameCheatMenu cheat = go.AddComponent<InGameCheatMenu>() as InGameCheatMenu;
        cheat.SetAnswerIsGradual(_answerIsGradual);
        
        return cheat;
    }
}
