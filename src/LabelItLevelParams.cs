/*
 * Holds one labelling level: the names shown, the index of the correct one, the item id, and flip
 * and colour-reveal flags.
 */
using System.Collections.Generic;

public class LabelItLevelParams : LevelParams
{
	public List<string> displayedNames;
	public bool flipY;
	public string itemId;
	public bool revealColored;
	public int correctIndex;

	public LabelItLevelParams (List<string> _displayedNames, bool _allowInvert, string _itemId, bool _revealColored, int _correntIndex)
	{
		this.displayedNames = _displayedNames;
		// flipY is filled from the _allowInvert argument.
		this.flipY = _allowInvert;
		this.itemId = _itemId;
		this.revealColored = _revealColored;
		this.correctIndex = _correntIndex;
	}
}
