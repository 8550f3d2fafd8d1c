/*
 * Registers a "Farm" console command whose LockCells subcommand finds the scene's farm grid
 * manager, marks its empty unlocked cells as locked and saves the unlocked-grid state.
 */
using UnityEngine;
//This script is to be used for testing/debugging the production level builds as well
public class FarmConsole : MonoBehaviour
{
    void Start()
    {
		KAConsole.AddCommand(new Farm());
    }

    class Farm : KAConsole.Command
    {
		public Farm() : base("Farm"){}
		public override string Help ()
		{
			return "Farm LockCells - locks all the grid cells.";
		}
		
		public override void Execute(string[] args)
		{
			if(args != null)
			{
				if(args.Length == 0)
				{
					KAConsole.WriteLine("Error!! Wrong inputs");
					return;
				}

				// Any subcommand other than LockCells falls through silently, and a null args
				// array likewise does nothing.
				switch(args[0])
				{

				case "LockCells":
					{
						var gridManagerObject = GameObject.Find("PfFarmGridManager");
						if(gridManagerObject == null)
						{
							KAConsole.WriteLine("Unable to process!!!");
							return;
						}
						var gridManager = gridManagerObject.GetComponent<FarmGridManager>();
						if(gridManager == null)
						{
							KAConsole.WriteLine("Unable to process!!");
							return;
						}

						var unlockedCells = gridManager.GetUnlockedGridCells();
						if(unlockedCells != null && unlockedCells.Count > 0)
						{
							foreach(var cell in unlockedCells)
							{
								// Cells holding items stay unlocked, and a cell with a null item
								// list is also skipped.
								if(cell != null && cell._ItemOnGrids != null && cell._ItemOnGrids.Count == 0)
								{
									cell._IsUnlocked = false;
								}
							}
						}

						// Saving runs even when no cell changed, for example when the unlocked
						// list is empty.
						gridManager.SaveUnlockedGrids();

						KAConsole.WriteLine("Cleared the cells!!");
						break;
					}	
				}
			}
		}
    }
}
