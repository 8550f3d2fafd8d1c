using UnityEngine;
using KnowledgeAdventure;

/// <summary>
/// Registers the "ct" console command for testing puzzle levels.
/// </summary>
public class CraftTraptionsConsole : KAMonoBase
{
    void Start()
    {
        KAConsole.AddCommand(new CraftTraptionsCheats());
    }

    class CraftTraptionsCheats : KAConsole.Command
    {
        public CraftTraptionsCheats() : base("ct") {}

        public override void Execute(string[] args)
        {
            // args[0] is read before any length check, so "ct" with no subcommand needs at least
            // one argument.
            if(args[0].Equals("complete", System.StringComparison.OrdinalIgnoreCase))
            {//Format: ct complete 2 where 2 is the number of stars collected
                int stars;
                if(args.Length == 2 && int.TryParse(args[1], out stars))
                {
                    // The count is clamped to 0..3 stars; a non-numeric count gets the usage line.
                    stars = Mathf.Clamp(stars, 0, 3);
                    for(int i=0; i<stars; ++i)
                    {
                        // Stars are counted one call at a time before the goal is reached, so the
                        // level finishes with that many.
                        IMGLevelManager.pInstance.StarCollected();
                    }

                    //Force level compltion
                    IMGLevelManager.pInstance.GoalReached();

                    KAConsole.WriteLine( "Level completed with " + stars +  " stars." );
                }
                else
                {
                    KAConsole.WriteLine("error in command. Usage : ct complete x. where x is num of stars earned.");
                }
            }
            else if(args[0].Equals("reset", System.StringComparison.OrdinalIgnoreCase))
            {//Format: ct reset
                // Reset locks from level "3", leaving lower levels as they are.
                CTLevelManager.Lock("3");
                KAConsole.WriteLine( "Players progress has been reset." );
            }
            else if(args[0].Equals("unlock", System.StringComparison.OrdinalIgnoreCase))
            {//Format: ct unlock 1, where 1 is the level number to unlock
                if(args.Length == 2)
                {
                    CTLevelManager.Unlock(args[1]);
                    KAConsole.WriteLine( "Unlocked level " + args[1]);
                }
                else
                {
                    KAConsole.WriteLine("error in command. Please refer to cheat sheet.");
                }
            }
            else if(args[0].Equals("lock", System.StringComparison.OrdinalIgnoreCase))
            {//Format: ct lock 1, where 1 is the level number to lock
                if(args.Length == 2)
                {
                    CTLevelManager.Lock(args[1]);
                    KAConsole.WriteLine( "Locked level " + args[1]);
                }
                else
                {
                    KAConsole.WriteLine("error in command. Please refer to cheat sheet.");
                }
            }
        }
    }
}
