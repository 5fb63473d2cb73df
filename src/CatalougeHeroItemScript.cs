/*
 * Binds one catalogue grid cell to a hero or item model, showing its art only when the model's
 * resKey is in the user's active list and a placeholder otherwise. onClick forwards the stored
 * model to onItemClickCallback, which the form script assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class CatalougeHeroItemScript : MonoBehaviour
{
    [SerializeField]
    private Image border;

    [SerializeField]
    private Image hero;

    public OnPublicDataCallback onItemClickCallback;


    private object data;
    private bool isActive;

    public void initDataHero(HeroModel Hero)
    {
        bool isActive = false;
        int _resKey = Hero.resKey;
        // Linear scan of the active list: with listHeroActive {4, 9}, a hero with resKey 9 shows
        // its border and head, while resKey 5 gets the placeholder.
        for (int i = 0; i < UserModel.getInstance().listHeroActive.Count; i++)
        {
            if (UserModel.getInstance().listHeroActive[i] == _resKey)
            {
                isActive = true;
            }
        }

        this.isActive = isActive;

        if (isActive == true)
        {
            data = Hero;
            border.sprite = Util.getHeroBorder(Hero.classType);
            hero.sprite = Util.getSpriteHeroHead(_resKey);
        }
        else
        {
            // Placeholder cells use border 0 and do not overwrite data.
            border.sprite = Util.getHeroBorder(0);
            hero.sprite = Util.createSprite("Images/Common/Icon/item_none");
        }
    }

    public void onClick()
    {
        // isActive is required as well as data because data is not cleared on the inactive branch;
        // a reused cell that last held an active model must not stay clickable.
        if (data != null && onItemClickCallback != null && isActive)
        {
            onItemClickCallback(data);
        }
    }

    public void initDataItem(ItemModel Item)
    {
        bool isActive = false;
        int _resKey = Item.resKey;
        for (int i = 0; i < UserModel.getInstance().listItemActive.Count; i++)
        {
            if (UserModel.getInstance().listItemActive[i] == _resKey)
            {
                isActive = true;
            }
        }

        this.isActive = isActive;

        if (isActive == true)
        {
            data = Item;
            border.sprite = Util.getItemBorder(Item.quality);
            hero.sprite = Util.getSpriteItem(_resKey);
        }
        else
        {
            // Item placeholders reuse the hero border for class 0.
            border.sprite = Util.getHeroBorder(0);
            hero.sprite = Util.createSprite("Images/Common/Icon/item_none");
        }
    }

    void Start()
    {
    }
    void Update()
    {

    }
}
