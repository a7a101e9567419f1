/*
 * Drives a draggable ice cream can that returns to startPos if it is let go before reaching its
 * target. Touching an object named like colObj locks it and moves it to endPos. It is then raised
 * in depth, tilted and swapped to the emptyBucket texture while the drop appears. Last it tilts
 * back, fades and notifies objToNotify, with the hint hand appearing after 2 s rather than 1.
 */
using UnityEngine;

public class IceCreamCanController : MonoBehaviour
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
	public Texture emptyBucket;
 
 
	void Start ()
	{
		if(isHand)
		{
			Invoke("ShowHand",2f);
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
		if(col.name == colObj.name)
		{
			isCollided = true;
			GetComponent<BoxCollider>().enabled = false;
			GetComponent<UIDragObject>().enabled = false;
			// Sets the tween's delay to zero so the move to endPos is not held back by a delay
			// left on the component.
			GetComponent<TweenPosition>().delay = 0;
			TweenPosition.Begin(this.gameObject, 1f, endPos);
			Invoke("PlayTweenRotation",1f);
		}
	}
 
	void PlayTweenRotation()
	{
		// A depth of 3 draws the can above widgets of lower depth while it pours.
		GetComponent<UITexture>().depth = 3;
		GetComponent<TweenRotation>().enabled = true;
		Invoke("ShowChocolate",1f);
	}
 
	void ShowChocolate()
	{
		GetComponent<UITexture>().mainTexture = emptyBucket;
		drop.SetActive(true);
		dropTxt.SetActive(true);
		Invoke("ReverseRotation",1f);
	}
 
	void ReverseRotation()
	{
		Singleton<SoundManager>.Instance.PlayChimeTwoSound();
		GetComponent<TweenRotation>().PlayReverse();
		GetComponent<TweenAlpha>().PlayForward();
		// Sends the same BottleDone message as the bottle, so a receiver cannot tell the two apart
		// by message name.
		objToNotify.SendMessage("BottleDone", SendMessageOptions.DontRequireReceiver);
	}

	//Drag functionality
	void OnPress (bool isPress)
	{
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
