/*
 * Drives a draggable bottle that returns to startPos if it is let go before reaching its target.
 * Touching an object named like colObj locks it and moves it to endPos. One-second Invoke steps
 * then tilt it, show the drop, tilt it back, fade it and send BottleDone to objToNotify.
 */
using UnityEngine;

public class BottleController : MonoBehaviour
{
 
	bool isCollided = false;
	public bool isHand;
	public Vector3 startPos;
	public Vector3 endPos;
	public GameObject colObj;
	public GameObject objToNotify;
	public GameObject hand;
	public GameObject drop;
	public GameObject dropTxt;
 
 
	void Start ()
	{
		if(isHand)
		{
			Invoke("ShowHand",1f);
		}
	}
 
	void ShowHand()
	{
		hand.GetComponent<TweenPosition>().ResetToBeginning();
		hand.GetComponent<TweenRotation>().ResetToBeginning();
		hand.SetActive(true);
	}
 
	//Trigger when object is touching
	void OnTriggerEnter (Collider col)
	{
		// Matches by name, not by reference, so any collider whose object shares colObj's name
		// counts.
		if(col.name == colObj.name)
		{
			isCollided = true;
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<UIDragObject>().enabled = false;
			TweenPosition.Begin(this.gameObject, 1f, endPos);
			Invoke("PlayTweenRotation",1f);
		}
	}
 
	void PlayTweenRotation()
	{
		GetComponent<TweenRotation>().enabled = true;
		Invoke("ShowChocolate",1f);
	}
 
	void ShowChocolate()
	{
		drop.SetActive(true);
		dropTxt.SetActive(true);
		Invoke("ReverseRotation",1f);
	}
 
	void ReverseRotation()
	{
		
		Singleton<SoundManager>.Instance.PlayChimeTwoSound();
		GetComponent<TweenRotation>().PlayReverse();
		GetComponent<TweenAlpha>().PlayForward();
		objToNotify.SendMessage("BottleDone", SendMessageOptions.DontRequireReceiver);
	}

	//Drag functionality
	void OnPress (bool isPress)
	{
		// A release before contact glides back in 0.25 s; a press, or any event after contact,
		// only hides the hint hand when isHand is set.
		if (!isPress && !isCollided)
		{
			TweenPosition.Begin(this.gameObject, 0.25f, startPos);
		}
		else if(isHand)
		{
			hand.SetActive(false);
		}
	}
}
