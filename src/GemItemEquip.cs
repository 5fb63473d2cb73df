/*
 * Shows one gem entry. fillData looks up the gem definition by id and fills the icon, stat, level
 * and name. gemClick then passes the stored id to whatever callback the owner assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GemItemEquip : GameStateListener
{
    public int gemId = 0;

    public Text name;
    public Image iconImage;
    public Image iconStart;
    public Text labelStart;
    public Text labelLevel;

	public OnPublicDataCallback onClickCB = null;

	public void fillData(int idGem, int level)
    {
        GemModel gem = GGDataBase.getInstanse().getGem(idGem);
        iconImage.sprite = Util.createSpriteGem(gem.resKey);
        iconStart.sprite = Util.getSpriteIconByType(gem.point_type);
        // The stat is the definition's point multiplied by level; for example, point 12 at level 3
        // shows "36".
        labelStart.text = "" + gem.point * level;
        labelLevel.text = level + "";
        name.text = gem.name;
        // This stores the gem's resKey, not idGem, so onClickCB receives the resource key.
        gemId = gem.resKey;
    }

    public void gemClick()
    {
		if (onClickCB != null)
		{
			onClickCB(this.gemId);
		}
        return;
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
