/*
 * Shows the battle lineup as slot cards next to a stat panel for one selected hero. The player can
 * swap a hero into a slot, open equipment, or submit the order. Start and refreshAllSlot show the
 * slot given by each battle hero's slotNumber and choose a hero for the panel; the order of
 * lstPanel gives the positions sent by onSortHeroCardDone. In ProcessKEvent, HERO_FULL_INFO
 * refreshes the panel, ACTION_SORT_CARD writes the positions back and leaves the scene, and
 * HERO_EQUIP puts the new hero into heroNow's slot. heroNow and heroEquipInfo carry state from the
 * hero picker callback to the HERO_EQUIP reply.
 */
using System;
using System.Collections.Generic;
using pbdson;
using UnityEngine;
using UnityEngine.UI;

public class SortCardScene : GameStateListener
{
    public Text labelAtk;

    public Text labelDef;

    public Text labelHP;

    public Text labelAnger;

    public Text labelName;

    public Image iconHero;

    public Image iconClass;

    public CardHeroSorting card;

    public CardHeroSorting cardSwitch;

    public CardHeroSorting[] lstSlot;

    public GameObject[] lstPanel;

    private HeroModel heroNow;

    /// <summary>
    /// Set to true when leaving for EquipScene and to false once the server accepts the sort.
    /// </summary>
    public bool sorted = true;

    /// <summary>
    /// Loaded from the USE_TEAM preference in Start and changed by SetTeamId. When it is not 0,
    /// onSortHeroCardDone saves it back.
    /// </summary>
    private int idTeam;
    private PopupHeroEquip.HeroEquipStruct heroEquipInfo;

    private void Start()
    {
        idTeam = PlayerPrefs.GetInt("USE_TEAM");
        // Only requests the hero list and does not wait for it; the slots below are built from
        // whatever battle heroes are already loaded.
        if (!UserModel.User.getAllHero) GGHttpRequest.Http.getHeroList();
        List<HeroModel> lstHero = UserModel.User.getHeroBattle();

        // Every slot is hidden first so that only slots with a hero show. slotNumber is used
        // directly as an index into lstSlot, so it must be within the array.
        for (int i = 0; i < lstSlot.Length; i++)
        {
            lstSlot[i].GetComponent<CanvasGroup>().alpha = 0;
        }

        for (int i = 0; i < lstHero.Count; i++)
        {
            int slot = lstHero[i].slotNumber;
            lstSlot[slot].GetComponent<CanvasGroup>().alpha = 1;
            lstSlot[slot].hasHero = true;
            updateHeroToSlot(slot, lstHero[i]);
        }
        
        
        

        // The remembered currentHeroId takes priority. Otherwise the first battle hero is used,
        // which requires at least one battle hero.
        if (UserModel.getInstance().currentHeroId != 0)
        {
            fillData(UserModel.getInstance().currentHeroId);
        }
        else
        {
            fillData(lstHero[0].id);
        }
        updateNumberAtk();

        GuideManager.getInstance().initGuideScene("SortCardScene");
    }

    //------------------custom code below----------------------
    public void onClickBatQuai()
    {
        GameObject popupStartTask =
            Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupBatQuai", Util.CanvasPopupPanel);
    }

    public void onClickKhacChe()
    {
        GameObject popupStartTask =
            Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupKhacChe", Util.CanvasPopupPanel);
    }

    public void CacheTeamClick()
    {
        PopupSaveTeam.ShowYourSelf();
    }

    /// <summary>
    /// First puts each slot card back under the parent whose name equals its slotId. For example, a
    /// card with slotId 2 under parent "4" swaps parents with the card under parent "2", and both
    /// move back to local zero. Parent names must parse as integers. Afterwards every slot is
    /// hidden and marked empty, and only slots with battle heroes are shown again.
    /// </summary>
    public void refreshAllSlot()
    {
        List<HeroModel> lstHero = UserModel.User.getHeroBattle();
        for (int i = 0; i < lstSlot.Length; i++)
        {
            if (lstSlot[i].slotId != int.Parse(lstSlot[i].transform.parent.name))
            {
                for (int j = 0; j < lstSlot.Length; j++)
                {
                    if (lstSlot[i].slotId == int.Parse(lstSlot[j].transform.parent.name))
                    {
                        Transform tmp = lstSlot[i].transform.parent;
                        lstSlot[i].transform.parent = lstSlot[j].transform.parent;
                        lstSlot[j].transform.parent = tmp;
                        Util.tweenLocalPosition(lstSlot[i].GetComponent<RectTransform>(), Vector3.zero, 0.3f,
                            GoEaseType.Linear);
                        Util.tweenLocalPosition(lstSlot[j].GetComponent<RectTransform>(), Vector3.zero, 0.1f,
                            GoEaseType.Linear);
                        break;
                    }
                }
            }


            lstSlot[i].GetComponent<CanvasGroup>().alpha = 0;
            lstSlot[i].hasHero = false;
        }

        for (int i = 0; i < lstHero.Count; i++)
        {
            int slot = lstHero[i].slotNumber;
            lstSlot[slot].GetComponent<CanvasGroup>().alpha = 1;
            lstSlot[slot].hasHero = true;
            updateHeroToSlot(slot, lstHero[i]);
        }

        if (UserModel.getInstance().currentHeroId != 0)
        {
            fillData(UserModel.getInstance().currentHeroId);
        }
        else
        {
            fillData(lstHero[0].id);
        }
        updateNumberAtk();
    }

    /// <summary>
    /// A skin sprite is used when idSkin is above 0; otherwise the card sprite is chosen by hero
    /// id. The class icon and background come from classType.
    /// </summary>
    public void updateHeroToSlot(int slot, HeroModel mHero)
    {
        lstSlot[slot].heroId = mHero.id;
        if (mHero.idSkin > 0)
        {
            lstSlot[slot].imgHero.sprite = Util.getSpriteHeroSkin(mHero.idSkin);
        } else
        {
            lstSlot[slot].imgHero.sprite = Util.getSpriteHeroCard(mHero.id);
        }
        lstSlot[slot].imgIcon.sprite = Util.getClassType(mHero.classType);
        lstSlot[slot].GetComponent<Image>().sprite = Util.getSpriteBgrClassType(mHero.classType);
    }

    /// <summary>
    /// "changeHero" opens the hero picker with the user's ignore list. "changeEquip" stores heroNow
    /// as the current hero for EquipScene before loading that scene.
    /// </summary>
    public void btnClick(string action)
    {
        if (action.Equals("changeHero"))
        {
            // Change Hero
            List<int> lstIgnoreId = PopupListHeroScript.getListIgnoreHero(UserModel.getInstance());
            PopupListHeroScript.showYourSelf(lstIgnoreId, onHeroCellClickCallback);
        } else if (action.Equals("changeEquip"))
        {
            // Change Equip
            UserModel.getInstance().currentHeroId = heroNow.id;
            PopupHeroEquip.IdHeroBegin = heroNow.id;
            sorted = true;
            LoadScene("EquipScene", false);
        }
    }


    /// <summary>
    /// Records slot and index from heroNow and sends an equip request that replaces heroNow with
    /// the picked hero. The result arrives as HERO_EQUIP, which reads heroEquipInfo, so heroNow
    /// must not change in between.
    /// </summary>
    private void onHeroCellClickCallback(object data)
    {
        int idHero = ((HeroModel) data).id;
        HeroModel heroModel = (HeroModel) data;
        Debug.Log(heroNow.name + " " + heroNow.number + " " + heroNow.slotNumber);
        heroEquipInfo.type = 1;
        heroEquipInfo.slotNumber = heroNow.slotNumber;
        heroEquipInfo.slotIndex = heroNow.number;
        Debug.Log(idHero + " " + heroEquipInfo.slotNumber);
        if (heroEquipInfo.type != -1 && heroEquipInfo.slotNumber != -1 && idHero > 0)
        {
            GGHttpRequest.Http.heroEquip(heroEquipInfo.type, idHero, heroNow.id);
        }
    }

    public void showHelpStart()
    {
        GameObject obj = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);
        HeroInfoPopupScript popup = obj.GetComponent<HeroInfoPopupScript>();
        popup.fillData(heroNow);
    }

    /// <summary>
    /// Numbers occupied panels one after another in panel order; panels 0, 2 and 3 occupied get
    /// images 1, 2 and 3. Empty panels are skipped and keep their current image, and every panel
    /// needs a CardHeroSorting child.
    /// </summary>
    public void updateNumberAtk()
    {
        int index = 1;
        for (int i = 0; i < lstPanel.Length; i++)
        {
            CardHeroSorting cardHero = lstPanel[i].GetComponentInChildren<CardHeroSorting>();
            if (cardHero.hasHero)
            {
                cardHero.imgNumber.sprite = Util.createSprite("Images/SortCardScene/" + index);
                index++;
            }
        }
    }

    /// <summary>
    /// Sets currentHeroId before anything else. When needUpdate is set it calls getFullInfo, and a
    /// HERO_FULL_INFO event later runs fillData again with the current id.
    /// </summary>
    public void fillData(int heroId)
    {
        UserModel.getInstance().currentHeroId = heroId;
        HeroModel mHero = UserModel.getInstance().getHero(heroId);
        if (mHero.needUpdate)
        {
            mHero.getFullInfo();
        }

        labelAtk.text = mHero.atk.ToString();
        labelDef.text = mHero.def.ToString();
        labelHP.text = mHero.hp.ToString();
        labelAnger.text = mHero.anger.ToString();

        labelName.text = mHero.name;
        if (mHero.idSkin > 0)
        {
            iconHero.sprite = Util.getSpriteHeadHeroSkin(mHero.idSkin);
        }
        else
        {
            iconHero.sprite = Util.getSpriteHeroHead(heroId);
        }

        iconClass.sprite = Util.getClassType(mHero.classType);
        heroNow = mHero;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Builds a flat list of hero id and panel index pairs; for example, hero 11 in panel 0 and
    /// hero 7 in panel 2 give [11, 0, 7, 2].
    /// </summary>
    public void onSortHeroCardDone()
    {
        CommonVector lstSort = new CommonVector();
        for (int i = 0; i < lstPanel.Length; i++)
        {
            CardHeroSorting cardHero = lstPanel[i].GetComponentInChildren<CardHeroSorting>();
            if (cardHero.hasHero)
            {
                lstSort.aLong.Add(cardHero.heroId);
                lstSort.aLong.Add(i);
                Debug.Log(i + " " + cardHero.heroId);
            }
        }
        if (idTeam != 0)
        {
            PlayerPrefs.SetInt("USE_TEAM", idTeam);
        }
        GGHttpRequest.getInstance().SortHeroCard(lstSort);
    }

    public void SetTeamId(int teamID)
    {
        idTeam = teamID;
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.HERO_FULL_INFO)
        {
            List<HeroModel> lstHero = UserModel.User.getHeroBattle();
            if (UserModel.getInstance().currentHeroId != 0)
            {
                fillData(UserModel.getInstance().currentHeroId);
            }
            else
            {
                fillData(lstHero[0].id);
            }
        } else if (eventId == XConstant.ACTION_SORT_CARD)
        {
            // Once the server accepts the order, each occupied panel's index is written to its
            // hero's slotNumber, so the next scene sees the new order.
            sorted = false;
            for (int i = 0; i < lstPanel.Length; i++)
            {
                CardHeroSorting cardHero = lstPanel[i].GetComponentInChildren<CardHeroSorting>();
                if (cardHero.hasHero)
                {
                    UserModel.getInstance().getHero(cardHero.heroId).slotNumber = i;
                }
            }
            LoadScene(UserModel.getInstance().nextScene, false);
        }
        else if (eventId == XConstant.HERO_LIST)
        {
        }
        else if (eventId == XConstant.HERO_EQUIP)
        {
            // The replaced hero leaves battle, and the new hero takes the slot index and number
            // saved in onHeroCellClickCallback. If heroEquipInfo.idTarget is positive, that hero's
            // equipment is cleared. heroEquipInfo is reset to its default at the end.
            heroNow.isBattle = false;
            // Event Equip : replace old hero to new hero, old hero will set isBattle = false, new hero will be added to UserModel
            PbHero heroDesc = parse<PbHero>(data);
            HeroModel model = HeroModel.parse(heroDesc, true);
            model.number = heroEquipInfo.slotIndex; // the index of this hero in the hero's list
            model.slotNumber = heroEquipInfo.slotNumber; // the position of this hero in the hero's list
            model.isBattle = true;
            model.makeAllFateUpdate();
            UserModel.User.addHero(model);
            if (heroEquipInfo.idTarget > 0)
            {
                // The hero is already in hero list.
                HeroModel oldHero = UserModel.User.getHero(heroEquipInfo.idTarget);
                oldHero.clearAllEquip();
                oldHero.makeAllFateUpdate();
            }
                
            fillData(model.id);
            Debug.Log(model.slotNumber);
            updateHeroToSlot(model.slotNumber, model);
            heroEquipInfo = default(PopupHeroEquip.HeroEquipStruct);
        }
    }
}
