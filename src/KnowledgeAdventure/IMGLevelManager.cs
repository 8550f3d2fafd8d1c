using UnityEngine;

namespace KnowledgeAdventure
{
	/// <summary>
	/// The puzzle level in play: counts the stars collected and, when the goal is reached, records
	/// them for CTLevelProgress's current level.
	/// </summary>
	public class IMGLevelManager : KAMonoBase
	{
		static IMGLevelManager mInstance = null;
		int mStarsCollected;

		public static IMGLevelManager pInstance
		{
			get { return mInstance; }
		}

		void Awake()
		{
			mInstance = this;
		}

		public void StarCollected()
		{
			mStarsCollected++;
		}

		public void GoalReached()
		{
			int level = CTLevelProgress.pInstance.pCurrentLevel;
			CTLevelProgress.Save(level.ToString(), mStarsCollected);
			CTLevelProgress.SaveCurrentLevel(level);
			mStarsCollected = 0;
		}
	}
}
