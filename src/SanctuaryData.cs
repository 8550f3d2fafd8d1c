/*
 * Finds a pet type's info by ID in an XML resource, parsing it into a static array on the first
 * lookup and reusing that array afterwards.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The pet types, read from the sanctuary data file.
/// </summary>
public class SanctuaryData
{
	static SanctuaryPetTypeInfo[] mPetTypes = null;

	public static SanctuaryPetTypeInfo FindSanctuaryPetTypeInfo(int inPetTypeID)
	{
		if (mPetTypes == null)
		{
			TextAsset data = (TextAsset)RsResourceManager.LoadAssetFromResources("SanctuaryData");
			mPetTypes = (SanctuaryPetTypeInfo[])new XmlSerializer(typeof(SanctuaryPetTypeInfo[]), new XmlRootAttribute("SanctuaryData")).Deserialize(new StringReader(data.text));
		}
		// Returns null when no entry has the ID.
		return System.Array.Find(mPetTypes, p => p._TypeID == inPetTypeID);
	}
}
