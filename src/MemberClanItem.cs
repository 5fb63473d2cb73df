/*
 * Fills a member row with the member's screen name, the given hero's head sprite and that hero's
 * power label. If the member has already chosen a hero, that hero's name is appended in red.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MemberClanItem : MonoBehaviour,IPointerClickHandler
{
    public Image hero;
    public Text power;
    public Text labelName;
    public HeroMemberModel member;
    private int heroId;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void initDataHero(HeroModel Hero){

    }

    public void OnPointerClick(PointerEventData eventData)
    {

    }

    public void initData(HeroMemberModel member, int heroId)
    {
        this.heroId = heroId;
        this.member = member;
        labelName.text = member.mData.baseInfo.screenname;
        
        // choseHero can differ from heroId: the label names the chosen hero, while the sprite and
        // power show heroId.
        if (member.choseHero != -1)
        {
            labelName.text = member.mData.baseInfo.screenname + "<color='red'> (" + member.mData.getHero(member.choseHero).name + ")</color>";
        }

        hero.sprite = Util.getSpriteHeroHead(heroId);
        power.text = "LC: " + member.mData.getHero(heroId).getLucChien();
    }

    public void choseHero(int heroId)
    {
      
    }
}
