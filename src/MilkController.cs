/*
 * Moves a dragged container to pour into a target. When its trigger meets an object named like
 * colObj, dragging stops, the container tweens to endPos and tilts a second later. After one more
 * second it starts the particles and a repeating fill of milkTxt. When the fill reaches 1, it
 * stops the particle loop, tilts back, fades and sends "MilkDone" to objToNotify. Released before
 * that contact, it slides back to startPos.
 */
using UnityEngine;
using unitycoder_EatingPaint;

public class MilkController : MonoBehaviour
{
    bool isCollided;
    public bool isTiltImage;
    public bool isHand;
    public Vector3 startPos;
    public Vector3 endPos;
    public GameObject colObj;
    public GameObject objToNotify;
    public GameObject hand;
    public GameObject milkParticle;
    public GameObject milkTxt;
    public Texture tiltImage;
    public GameObject milkInJug;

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
        // Only the names are compared, so any collider whose GameObject has colObj's name starts
        // the pour.
        if (col.name == colObj.name)
        {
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
        if (isTiltImage)
        {
            milkInJug.GetComponent<UITexture>().mainTexture = tiltImage;
        }
        // The repeat rate is tiny, so the fill advances each time the invocation runs; from empty
        // it takes about 910 steps of 0.0011 to reach 1.
        InvokeRepeating("FillJugWithMilk", 0.3f, 0.0001f);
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

    void FillJugWithMilk()
    {

        if (milkTxt.GetComponent<UITexture>().fillAmount >= 1f)
        {
            var main = milkParticle.GetComponent<ParticleSystem>().main;
            // With looping off, the particle system finishes its current cycle instead of emitting
            // without end.
            main.loop = false;
            ReverseRotation();
            CancelInvoke("FillJugWithMilk");
        }
        else
        {
            milkTxt.GetComponent<UITexture>().fillAmount += 0.0011f;

        }
    }
}
