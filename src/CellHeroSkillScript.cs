/*
 * A skill row view that writes a skill's icon, name and description into its three serialized UI
 * fields when SetSkillInfo is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class CellHeroSkillScript : MonoBehaviour
{

    [SerializeField]
    private Image m_UIImageSkill;
    [SerializeField]
    private Text m_TxtSkillName;
    [SerializeField]
    private Text m_TxtSkillDesc;


    public void SetSkillInfo(Sprite spriteSkill, string skillName, string skillDesc)
    {
        this.m_UIImageSkill.sprite = spriteSkill;
        this.m_TxtSkillName.text = skillName;
        this.m_TxtSkillDesc.text = skillDesc;
    }
}
