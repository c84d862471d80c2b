using Brimenex.Resources;
using UnityEngine;

/// <summary>
/// One row of LevelUpRewardPanel: the icon and name of a resource rewarded at the new level, with
/// its count.
/// </summary>
public class LevelRewardRow : MonoBehaviour
{
    public void Setup(ResourceSnip _resource, int _count)
    {
        Transform grid = transform.Find("grid-layout");
        grid.Find("icon").GetComponent<UISprite>().spriteName = "prize-" + _resource.Name;
        grid.Find("name_lbl").GetComponent<UILabel>().text = TextManager.Translate("name_" + _resource.Name);
        grid.Find("count_lbl").GetComponent<UILabel>().text = string.Format("x{0}", _count);
    }
}
