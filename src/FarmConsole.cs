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

				// Any other subcommand is ignored without output.
				switch(args[0])
				{

				case "LockCells":
					{
						var _objectManager = GameObject.Find("PfFarmGridManager");
						if(_objectManager == null)
						{
							KAConsole.WriteLine("Unable to process!!!");
							return;
						}
						var _gridManager = _objectManager.GetComponent<FarmGridManager>();
						if(_gridManager == null)
						{
							KAConsole.WriteLine("Unable to process!!");
							return;
						}

						var _unlockedCells = _gridManager.GetUnlockedGridCells();
						if(_unlockedCells != null && _unlockedCells.Count > 0)
						{
							foreach(var _cell in _unlockedCells)
							{
								// Only cells whose item list exists and is empty get locked; a
								// null list leaves the cell unlocked.
								if(_cell != null && _cell._ItemOnGrids != null && _cell._ItemOnGrids.Count == 0)
								{
									_cell._IsUnlocked = false;
								}
							}
						}

						// Saves even when no cell changed, and the success message prints either
						// way.
						_gridManager.SaveUnlockedGrids();

						KAConsole.WriteLine("Cleared the cells!!");
						break;
					}	
				}
			}
		}
    }
}
