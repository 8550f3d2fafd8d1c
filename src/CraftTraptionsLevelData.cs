/*
 * A puzzle level's tutorial and unlock flags and its required items, read from XML.
 */
using System.Xml.Serialization;

public class CraftTraptionsLevelData
{
	public bool Tutorial;
	public bool Unlocked;

	[XmlElement("RequiredItems")]
	public CraftTraptionsRequiredItem[] RequiredItems;
}
