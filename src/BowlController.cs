/*
 * Drives a draggable bowl that returns to startPos if it is let go before reaching its target.
 * Touching an object named like colObj locks it and moves it to endPos. Timed Invoke steps then
 * tilt it and run the chocolate particles. Finally it swaps bowlChoco for chocolate, tilts back,
 * fades and sends BowlDone to objToNotify.
 */
using UnityEngine;

public class BowlController : MonoBehaviour
{
	bool isCollided = false;
	public bool isHand;
	public Vector3 startPos;
	public Vector3 endPos;
	public GameObject colObj;
	public GameObject objToNotify;
	public GameObject hand;
	public GameObject chocolate;
	public GameObject chocolateParticle;
	public GameObject bowlChoco;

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

	//Trigger when object is touching
	void OnTriggerEnter (Collider col)
	{
		if(col.name == colObj.name)
		{
			isCollided = true;
			// Disabling the collider and the dragger stops a second trigger or drag from starting
			// the sequence again.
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
		chocolateParticle.SetActive(true);
		// The particles run for 4 s, so contact to BowlDone takes 1 + 1 + 4 = 6 s, against 3 s for
		// the bottle.
		Invoke("ReverseRotation",4f);
	}

	void ReverseRotation()
	{
		Singleton<SoundManager>.Instance.PlayChimeTwoSound();
		chocolate.SetActive(true);
		bowlChoco.SetActive(false);
		GetComponent<TweenRotation>().PlayReverse();
		GetComponent<TweenAlpha>().PlayForward();
		objToNotify.SendMessage("BowlDone", SendMessageOptions.DontRequireReceiver);
	}
}
