using System.Xml.Serialization;

/// <summary>
/// The puzzle levels and mission levels, read from the level data file.
/// </summary>
[XmlRoot("CraftTraptionsData")]
public class CraftTraptionsData
{
	[XmlElement("LevelData")]
	public CraftTraptionsLevelData[] LevelData;

	[XmlElement("MissionLevel")]
	public CraftTraptionsMissionLevel[] MissionLevel;
}
