/*
 * Shows one slot-machine symbol sprite chosen by a 1-based card id, and hands that id back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSpinScript : MonoBehaviour
{

    public Image cardImg;

    public int mCardId = -1;

    private static string[] arrCardName = new string[] { "item_1", "item_2", "item_3", "item_4", "item_5", "item_6", "item_7", "item_8", "item_9", "item_10" };
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCardId(int aCardId)
    {
        // The id is stored 0-based: id 3 gives index 2 and sprite item_3. An id outside 1 to 10
        // keeps the old sprite, yet getCardId still returns that id.
        mCardId = aCardId - 1;
        if (mCardId >= 0 && mCardId <= arrCardName.Length - 1)
            cardImg.sprite = Util.createSprite(("Images/Scene/MiniGame/SlotMachine/" + arrCardName[mCardId]));
    }

    public int getCardId()
    {
        return mCardId + 1;
    }
}
