using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The points invested in each talent group, from the base that the points data file gives a pet at
/// its stage, with the skill that auto-fill aims at.
/// </summary>
public class TalentTreePoints : KAMonoBase
{
	public class BasePoints
	{
		public string _PetName;
		public int _Stage;
		public int _AutoFillTargetSkillID;
		public int[] _GroupPoints = new int[3];
	}

	static BasePoints[] mBasePoints = null;
	int[] mCurrentScorePerGroupArray = new int[3];
	int mAutoFillTargetSkillItemID;

	/// <summary>
	/// Loads the points data once, then calls back.
	/// </summary>
	public static void Init(Action inOnLoaded)
	{
		if (mBasePoints == null)
		{
			TextAsset data = (TextAsset)RsResourceManager.LoadAssetFromResources("TalentTreePoints");
			mBasePoints = (BasePoints[])new XmlSerializer(typeof(BasePoints[]), new XmlRootAttribute("TalentTreePoints")).Deserialize(new StringReader(data.text));
		}
		if (inOnLoaded != null)
			inOnLoaded();
	}

	public bool pIsReady
	{
		get { return mBasePoints != null; }
	}

	public int pAutoFillTargetSkillItemID
	{
		get { return mAutoFillTargetSkillItemID; }
	}

	public int[] pCurrentScorePerGroupArray
	{
		get { return mCurrentScorePerGroupArray; }
	}

	public void InitializeBaseSkillPoints(string inPetName, int inStage)
	{
		BasePoints points = Array.Find(mBasePoints, p => p._PetName == inPetName && p._Stage == inStage);
		mCurrentScorePerGroupArray = points != null ? (int[])points._GroupPoints.Clone() : new int[3];
		mAutoFillTargetSkillItemID = points != null ? points._AutoFillTargetSkillID : 0;
	}

	public void AddInvestedPoint(DragonSkill.TalentGroup inGroup, int inPoints)
	{
		mCurrentScorePerGroupArray[(int)inGroup] += inPoints;
	}
}
