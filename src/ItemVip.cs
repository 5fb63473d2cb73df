/*
 * Fills a row's title and description texts from the two given strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemVip : MonoBehaviour
{
    public Text labelTitle;
    public Text desc;
    public void initData(string title,string desc)
    {
        this.labelTitle.text = title;
        this.desc.text = desc;
    }
}
