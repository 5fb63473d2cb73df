/*
 * Renders one inventory grid cell for an ItemModel, CoPhuModel, GemModel or KungFuModel. Each
 * setData overload fills labels and sprites and records a type code in currentType (3, 12, 2 or
 * 8), which initStateObj and Update branch on. changeMode swaps the info group for the check-box
 * group according to InventorySceneControll's modes. The toggle writes back into the ItemModel's
 * isSell, which the scene reads when selling, and for an ItemModel, Update redraws the
 * expiry-dependent display every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

public class ItemInventory : BaseItemUI
{
    public GameObject groupInfor;
    public GameObject flowing;
    public GameObject groupSell;
    /// <summary>
    /// Last toggle state seen by checkBoxSellSelected, kept separately from ItemModel.isSell.
    /// </summary>
    public bool isSell = false;
    /// <summary>
    /// Code set by the matching setData overload: 3 for an item, 12 for a CoPhu, 2 for a gem and 8
    /// for kungfu.
    /// </summary>
    private int currentType = 0;

    public Text labelName;
    public Text labelLevel;
    public Text labelPrice;
    public Image iconStart;
    public Image iconStart1;
    public Text labelStart;
    public Text labelStar1;
    public Text heroName;
    /// <summary>
    /// mItem holds whichever model is bound. itemModel is set only by the ItemModel overload, and
    /// sell handling, the check box and Update all use it.
    /// </summary>
    private Creator mItem;
    private ItemModel itemModel;
    public Toggle toggle;

    /// <summary>
    /// Assigned by the scene's cell binder and handed to PopupUpItem, so a successful upgrade can
    /// reload the grid.
    /// </summary>
    public System.Action m_UpgradeSuccessCallback = null;
    
    public GameObject m_GoGiamDinh;
    public List<Image> m_ListImageGiamDinh;
    public List<Text> m_ListTextGiamDinh;
    private int heroID;
    
    public void setSelected(bool state)
    {
        toggle.isOn = state;
    }

    /// <summary>
    /// initStateObj runs first and re-shows groupInfor for known types, so MODE_INFO ends with the
    /// info group visible. The two selection modes then hide it and sync the toggle from
    /// itemModel.isSell, which needs an ItemModel to have been bound.
    /// </summary>
    public void changeMode(int mode)
    {
        initStateObj();
        if (mode == InventorySceneControll.MODE_INFO)
        {
            groupSell.SetActive(false);
        }
        else if (mode == InventorySceneControll.MODE_SELL)
        {
            groupSell.SetActive(true);
            groupInfor.SetActive(false);
            setSelected(itemModel.isSell);
        }
        else if (mode == InventorySceneControll.MODE_TACH)
        {
            groupSell.SetActive(true);
            groupInfor.SetActive(false);
            setSelected(itemModel.isSell);
        }
    }

    /// <summary>
    /// Types 2, 3 and 8 show one stat icon, while type 12 also shows iconStart1 for the CoPhu's
    /// second stat. Any other value changes nothing.
    /// </summary>
    public void initStateObj()
    {
        switch (currentType)
        {
            case 2: // emocang
            case 3: // item
            case 8: // kungfu
                groupInfor.SetActive(true);
                iconStart1.gameObject.SetActive(false);
                break;
            case 12:
                groupInfor.SetActive(true);
                iconStart1.gameObject.SetActive(true);
                break;

            default:
                break;
        }
    }
    public void setData(ItemModel mItem, bool hideGrButton = false)
    {
        this.mItem = mItem;
        itemModel = mItem;
        ItemTexture texture = parseFromType(3, mItem.resKey, mItem.quality,-1,false);
        labelName.text = mItem.name;
        // A positive overLvl is appended in red, so level 10 with overLvl 3 shows 10 followed by a
        // red +3.
        if (mItem.overLvl>0)
            labelLevel.text =mItem.level.ToString() + UIText.StringColor("+"+mItem.overLvl, "red");
        else
           labelLevel.text = mItem.level.ToString();
        labelPrice.text = Util.FormatVan(mItem.silverSell)+" bạc";
        advanceInfo(mItem);
        currentType = 3;
        m_ImgItem.sprite = texture.iconSprite;
        m_ImgBorder.sprite = texture.borderSprite;
        m_ImgMask.sprite = texture.maskSprite;
        iconStart.sprite = Util.getSpriteIconByType(mItem.pointType);
        if (mItem.idHero > 0)
        {
            heroName.text = GGDataBase.getInstanse().getHero(mItem.idHero).name;
        }
        else
        {
            heroName.text = string.Empty;
        }

        setSelected(mItem.isSell);
        Util.setFlowing(flowing, mItem);

        // The identity group is shown only when at least one entry has mIdentityType above zero.
        bool visibility = false;
        if (mItem.mLstIdentityInfo.Count > 0)
        {
            foreach (IdentityInfo info in mItem.mLstIdentityInfo)
            {
                if (info.mIdentityType > 0)
                {
                    visibility = true;
                    break;
                }
            }
        }

        if (visibility == false)
        {
            Util.hideGo(m_GoGiamDinh);          
        }
        else
        {
            Util.showGo(m_GoGiamDinh);
            
            // Slots follow m_ListImageGiamDinh, and m_ListTextGiamDinh needs at least as many
            // entries. A slot is hidden when the item has fewer entries than slots or when that
            // entry's type is 0.
            int size = m_ListImageGiamDinh.Count;
            for (int i = 0; i < size; i++)
            {
                IdentityInfo temp = null;
                if (i < mItem.mLstIdentityInfo.Count)
                {
                    temp = mItem.mLstIdentityInfo[i];
                }
                if (temp != null && temp.mIdentityType != 0)
                {
                    m_ListImageGiamDinh[i].gameObject.SetActive(true);
                    m_ListImageGiamDinh[i].sprite = getSpriteIconIdentity(mItem.mLstIdentityInfo[i].mIdentityType);
                    m_ListTextGiamDinh[i].text = mItem.mLstIdentityInfo[i].mPoint + "";
                }
                else
                {
                    m_ListImageGiamDinh[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Types 1 through 10 each map to an icon path, and any other type returns null.
    /// </summary>
    public static Sprite getSpriteIconIdentity(int type)
    {
        if (type == 4)
        {
            return Util.createSprite("Images/Common/Icon/icon_cong");
        }
        else if (type == 5)
        {
            return Util.createSprite("Images/Common/Icon/icon_thu");
        }
        else if (type == 6)
        {
            return Util.createSprite("Images/Common/Icon/icon_mau");
        }
        else if (type == 9)
        {
            return Util.createSprite("Images/Common/Icon/icon_chinhxac");
        }
        else if (type == 7)
        {
            return Util.createSprite("Images/Common/Icon/icon_chimang");
        }
        else if (type == 10)
        {
            return Util.createSprite("Images/Common/Icon/icon_ne");
        }
        else if (type == 8)
        {
            return Util.createSprite("Images/Common/Icon/icon_phongbao");
        }

        else if (type == 2)
        {
            return Util.createSprite("Images/GiamDinh/icon_satthuongchuan");
        }
        else if (type == 1)
        {
            return Util.createSprite("Images/GiamDinh/icon_phagiap");
        }
        else if (type == 3)
        {
            return Util.createSprite("Images/GiamDinh/icon_mienchong");
        }

        return null;
    }

    /// <summary>
    /// Handles a cell click. With the check-box group active, it flips the toggle and syncs the
    /// model. Otherwise creatorType 3 opens the upgrade popup with the reload callback, and any
    /// other type opens the info popup.
    /// </summary>
    public void itemInfor()
    {
        if (groupSell.activeSelf)
        {
            toggle.isOn = !toggle.isOn;
            checkBoxSellSelected();
        }
        else
        {
            if (mItem.creatorType == 3)
            { 
                PopupUpItem popup = PopupUpItem.showYourSelf(itemModel).GetComponent<PopupUpItem>();
                popup.upgradeSuccessCallback = this.m_UpgradeSuccessCallback;
            }
            else
            {
                PopupItemInfor.showYourSelf(mItem);
            }
        }
    }

    /// <summary>
    /// CoPhu cells show two percentage stats, so point and point_type need at least two entries.
    /// Unlike the other overloads, point_type is lowered by one before the icon lookup.
    /// </summary>
    public void setData(CoPhuModel mItem, bool hideGrButton = false)
    {
        this.mItem = mItem;
        ItemTexture texture = parseFromType(12, mItem.resKey, mItem.level,-1,false);
        labelName.text = mItem.name;
        labelLevel.text = mItem.level.ToString();
        labelStart.text = mItem.point[0] + "%";
        labelStar1.text = mItem.point[1] + "%";
        currentType = 12;
        m_ImgItem.sprite = texture.iconSprite;
        m_ImgBorder.sprite = texture.borderSprite;
        iconStart.sprite = Util.getSpriteIconByType(mItem.point_type[0] - 1);
        iconStart1.sprite = Util.getSpriteIconByType(mItem.point_type[1] - 1);
        if (mItem.idHero > 0)
        {
            heroName.text = GGDataBase.getInstanse().getHero(mItem.idHero).name;
        }
        else
        {
            heroName.text = string.Empty;
        }
        flowing.SetActive(false);
        Util.hideGo(m_GoGiamDinh);
    }

    public void setData(GemModel mItem, bool hideGrButton = false)
    {
        this.mItem = mItem;
        // The gem texture lookup passes a fixed 1 in the position where the item overload passes
        // quality and the kungfu overload passes its type.
        ItemTexture texture = parseFromType(2, mItem.resKey,1,-1,false);
        labelName.text = mItem.name;
        labelLevel.text = mItem.level.ToString();
        labelStart.text = mItem.getCurrentPoint().ToString();
        currentType = 2;
        m_ImgItem.sprite = texture.iconSprite;
        m_ImgBorder.sprite = texture.borderSprite;
        m_ImgMask.sprite = texture.maskSprite;
        iconStart.sprite = Util.getSpriteIconByType(mItem.point_type);
        if (mItem.idHero > 0)
        {
            heroName.text = GGDataBase.getInstanse().getHero(mItem.idHero).name;
        }
        else
        {
            heroName.text = string.Empty;
        }
        flowing.SetActive(false);
        Util.hideGo(m_GoGiamDinh);
    }

    public void setData(KungFuModel mItem, bool hideGrButton = false)
    {
        this.mItem = mItem;
        ItemTexture texture = parseFromType(8, mItem.resKey,mItem.type,-1,false);
        labelName.text = mItem.name;
        labelLevel.text = mItem.level.ToString();
        labelStart.text = mItem.getCurrentPoint().ToString() + "%";
        currentType = 8;
        m_ImgBorder.sprite = texture.borderSprite;
        m_ImgItem.sprite = texture.iconSprite;
        iconStart.sprite = Util.getSpriteIconByType(mItem.point_type);
        if (mItem.idHero > 0)
        {
            heroName.text = GGDataBase.getInstanse().getHero(mItem.idHero).name;
        }
        else
        {
            heroName.text = string.Empty;
        }
        flowing.SetActive(false);
        Util.hideGo(m_GoGiamDinh);
    }

    /// <summary>
    /// The model flag is cleared only when the cell had recorded the toggle as on and it is now
    /// off, and it is set whenever the toggle is on. isSell then records the new toggle state.
    /// </summary>
    public void checkBoxSellSelected()
    {
        if (isSell && toggle.isOn == false)
        {
            itemModel.isSell = false;
        }
        isSell = toggle.isOn;
        if (isSell)
        {
            itemModel.isSell = true;
        }
    }

    void Start()
    {
        toggle.isOn = false;
    }


    /// <summary>
    /// Timed items show point scaled by effectActive as a percentage and rounded by the "0" format,
    /// so point 200 at effectActive 50 shows 100. Other items show point unchanged.
    /// </summary>
    public void advanceInfo(ItemModel iM)
    {
        if (iM.timeExp > 0)
        {
            float a = ((float)iM.point * (iM.effectActive / 100f));
            labelStart.text = (a).ToString("0");
        }
        else
        {
            labelStart.text = iM.point.ToString("0");
        }
    }

    /// <summary>
    /// Only item cells update here. When calculatingTimePass on timeExp.TimeNow is positive and
    /// timeExp is positive, UserModel updates the item's expiry, and the flowing marker and stat
    /// label are redrawn every frame.
    /// </summary>
    void Update()
    {
        if (currentType == 3)
        {
            if (Timer.calculatingTimePass(itemModel.timeExp.TimeNow) > 0 && itemModel.timeExp > 0)
            {
                UserModel.getInstance().updateItemExpTime(itemModel);
            }
            Util.setFlowing(flowing, itemModel);
            advanceInfo(itemModel);
        }
    }
}
