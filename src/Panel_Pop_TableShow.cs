using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A table's cloth shown big, from the package.
/// </summary>
public class Panel_Pop_TableShow : MonoBehaviour
{
	public Image img_table;

	/// <summary>
	/// Table n is the table of item id 1000 + n.
	/// </summary>
	public void setTableImg (int _table)
	{
		img_table.overrideSprite = ToolFunc.loadSprite ("shop_table" + _table);
	}

	public void PopTableShowCloseButtonClick ()
	{
		MainMenuMain.instance.PopTableShowOpen (false);
	}
}
