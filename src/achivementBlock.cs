using UnityEngine;

/// <summary>
/// One block of the achievements screen. combinedString is "title,description,value" as
/// achivementBlockCreator sets it; the block shows each part and its icon.
/// </summary>
public class achivementBlock : inGameAchivementBlock
{
	public string combinedString;
	public Texture icon;
	public TextMesh descriptionText;
	public TextMesh valueText;

	public void initAchivementBlock()
	{
		string[] parts = combinedString.Split(',');
		titleText.text = parts[0];
		descriptionText.text = parts[1].Trim();
		valueText.text = parts[2];
		iconRender.material.mainTexture = icon;
	}
}
