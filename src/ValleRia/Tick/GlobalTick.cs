/*
 * Holds one process-wide tick agent that any code can read or replace.
 */
namespace ValleRia.Tick {
  public static class GlobalTick {
    
    public static ITickAgent Agent {
      get; set;
    }

  }
}
