namespace Evade
{
#if WINDOWS || XBOX
  static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    static void Main(string[] args)
    {
      using (EvadeGame game = new EvadeGame())
      {
        game.Run();
      }
    }
  }
#endif
}
