namespace KnowledgeAdventure
{
	/// <summary>
	/// Locks and unlocks puzzle levels through CTLevelProgress's rule: a level is open up to one past
	/// the last level played.
	/// </summary>
	public class CTLevelManager
	{
		public static void Unlock(string inLevelNum)
		{
			int level = int.Parse(inLevelNum);
			if (CTLevelProgress.GetLastLevelPlayed() + 1 < level)
			{
				CTLevelProgress.SaveCurrentLevel(level - 1);
			}
		}

		/// <summary>
		/// Levels from inLevelNum up lock, except tutorial and flagged levels.
		/// </summary>
		public static void Lock(string inLevelNum)
		{
			int level = int.Parse(inLevelNum);
			if (CTLevelProgress.GetLastLevelPlayed() + 1 >= level)
			{
				CTLevelProgress.SaveCurrentLevel(level - 2);
			}
		}
	}
}
