/*
 * Moves a dragged tool to pour into a target. When its trigger meets an object named like colObj,
 * it snaps to endPos and tilts, then shows the particles and the milk object and can fade txt.
 * After a fixed 6 seconds it tilts back, fades and sends "MilkDone" to objToNotify. Released
 * before contact, it returns to startPos in 0.25 seconds.
 */
using UnityEngine;
using unitycoder_EatingPaint;

public class ToolController : MonoBehaviour
{
    bool isCollided;
    public bool isHand;
    public bool isAlpha;
    public Vector3 startPos;
    public Vector3 endPos;
    public GameObject colObj;
    public GameObject objToNotify;
    public GameObject hand;
    public GameObject milkParticle;
    public GameObject milk;
    public GameObject txt;

    // Use this for initialization
    void Start()
    {
        if (isHand)
        {
            Invoke("ShowHand", 1f);

        }
    }

    void ShowHand()
    {
        hand.GetComponent<TweenPosition>().ResetToBeginning();
        hand.GetComponent<TweenRotation>().ResetToBeginning();
        hand.SetActive(true);

    }


    private void OnTriggerEnter(Collider col)
    {
        if (col.name == colObj.name)
        {
            // Once set, later releases in OnPress leave the tool where the tween moved it instead
            // of sending it back.
            isCollided = true;
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<UIDragObject>().enabled = false;
            TweenPosition.Begin(gameObject, 1f, endPos);
            Invoke("PlayTweenRotation", 1f);
        }
    }

    void PlayTweenRotation()
    {
        GetComponent<TweenRotation>().enabled = true;
        Invoke("ShowMilk", 1f);

    }

    void ShowMilk()
    {

        Singleton<SoundManager>.Instance.PlayWaterSound();
        milkParticle.SetActive(true);
        milk.SetActive(true);
        if (isAlpha)
        {
            txt.GetComponent<TweenAlpha>().PlayForward();
        }

        Invoke("ReverseRotation", 6f);
    }

    void ReverseRotation()
    {
        GetComponent<TweenRotation>().PlayReverse();
        GetComponent<TweenAlpha>().PlayForward();
        objToNotify.SendMessage("MilkDone", SendMessageOptions.DontRequireReceiver);
    }



    void OnPress(bool isPress)
    {
        if (!isPress && !isCollided)
        {

            TweenPosition.Begin(gameObject, 0.25f, startPos);

        }
        else if (isHand)
        {
            hand.SetActive(false);
        }
    }
}
