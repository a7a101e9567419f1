/*
 * Animates the mixing while a spoon is dragged. Update keeps the spoon inside the box set by xPos,
 * xPosNeg, yPos and yPosNeg. SpoonDragged starts the mixing tweens and sound, swaps the
 * ingredients for the mixed animation after 2 seconds, and sends "ShowNextBtn" to obtToNotify
 * after timeValue seconds. Ending the drag stops the effects and cancels that message, so a single
 * continuous drag must last timeValue seconds.
 */
using UnityEngine;
using unitycoder_EatingPaint;

public class SpoonController : MonoBehaviour
{
    public float timeValue;
    public bool isChoco;
    public bool isMilk;
    public Vector3 xPos;
    public Vector3 xPosNeg;
    public Vector3 yPos;
    public Vector3 yPosNeg;
    public GameObject items;
    public GameObject anim;
    public GameObject milk;
    public GameObject chocolate;
    public GameObject drop;
    public GameObject obtToNotify;

    // Update is called once per frame
    void Update()
    {
        // The else-if chain corrects only one bound per frame: if both x and y are out of range, x
        // is clamped now and y on the next frame. Each correction also sets z to 0.
        if (transform.localPosition.x > xPos.x)
        {
            transform.localPosition = new Vector3(xPos.x, transform.localPosition.y, 0);
        }
        else if (transform.localPosition.x < xPosNeg.x)
        {
            transform.localPosition = new Vector3(xPosNeg.x, transform.localPosition.y, 0);
        }
        else if (transform.localPosition.y > yPos.y)
        {

            transform.localPosition = new Vector3(transform.localPosition.x, yPos.y, 0);
        }

        else if (transform.localPosition.y < yPosNeg.y)
        {

            transform.localPosition = new Vector3(transform.localPosition.x, yPosNeg.y, 0);
        }
    }

    public void SpoonDragged()
    {
        Singleton<SoundManager>.Instance.PlayMixingSound();
        items.GetComponent<TweenScale>().enabled = true;
        items.GetComponent<TweenRotation>().enabled = true;
        anim.GetComponent<UI2DSpriteAnimation>().enabled = true;
        Invoke("EnableAnimation", 2f);
        Invoke("SendNotification", timeValue);

    }

    public void SpoonDraggedEnd()
    {
        Singleton<SoundManager>.Instance.StopInGameLoop();
        items.GetComponent<TweenScale>().enabled = false;
        items.GetComponent<TweenRotation>().enabled = false;
        anim.GetComponent<UI2DSpriteAnimation>().enabled = false;
        items.transform.localScale = Vector3.one;
        // EnableAnimation is not cancelled, so a drag of any length still swaps the ingredients 2
        // seconds after it began.
        CancelInvoke("SendNotification");

    }

    void EnableAnimation()
    {
        if (isMilk)
        {
            milk.SetActive(false);
        }
        if (isChoco)
        {
            chocolate.SetActive(false);
        }
        drop.SetActive(false);
        anim.SetActive(true);

    }

    void SendNotification()
    { 
        obtToNotify.SendMessage("ShowNextBtn", SendMessageOptions.DontRequireReceiver);
    }
}
