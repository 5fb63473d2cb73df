using UnityEngine;

/// <summary>
/// The soul transfer scene (ChuyenhonScene), opened from the bag. isNew tells which card opened
/// it: 0 the soul fragment card, 1 the soul stone card. Its hero cards (chuyenhon) hand it the
/// ends of their animations.
/// </summary>
public class Chuyenhon_Scene : GameStateListener
{
	public static int isNew = 0;

	public GameObject senderObj;
	public GameObject receiverObj;

	/// <summary>
	/// Both cards go back to their resting animation.
	/// </summary>
	public void startAnimDefau()
	{
		senderObj.GetComponent<Animator>().Play("Def");
		receiverObj.GetComponent<Animator>().Play("Def");
	}

	/// <summary>
	/// The transfer reached the receiving card.
	/// </summary>
	public void startAnimDone()
	{
		receiverObj.GetComponent<Animator>().Play("Done");
	}
}
