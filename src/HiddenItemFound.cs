/*
 * Turns a hidden pickup into a power grant when the player touches it. On contact the dark screen
 * is shown and UndoBlack is scheduled 0.85 seconds later to hide it and destroy the pickup.
 * ObtainNewPower reads the pickup's own tag, sets one flag on the shared hiddenPower object and
 * swaps that power's icon in UIPowerTracker.
 */
using UnityEngine;

public class HiddenItemFound : MonoBehaviour
{
    public HiddenPowerUps hiddenPower;
    public GameObject darkScreen;
    public GameObject treasureFeedback;
    Vector3 treasureFeedbackPos;

    void Start()
    {
        // Feedback spawns half a unit above the pickup's position.
        treasureFeedbackPos = new Vector3(0, .5f, 0);
        darkScreen.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            darkScreen.SetActive(true);
            // Invoke finds UndoBlack by its name string, so renaming that method stops the screen
            // from clearing without any compile error.
            Invoke("UndoBlack", 0.85f);
            ObtainNewPower();
        }
    }

    // The pickup lives until the dark screen lifts, so that this invoke still runs.
    void UndoBlack()
    {
        darkScreen.SetActive(false);
        Destroy(this.gameObject);
    }

    void ObtainNewPower()
    {
        // Each tag check is independent, but an object has only one tag, so at most one branch
        // runs per call.
        if (this.gameObject.tag.Equals("PaperHidden"))
        {
            // The obtained-flag guard means the feedback and the sound play only the first time
            // this power is gained, even if the player re-enters before the pickup is destroyed;
            // the flag and the icons are still set on every call.
            if(!hiddenPower.glideObtained)
            {
                Instantiate(treasureFeedback, transform.position + treasureFeedbackPos, transform.rotation);
                AudioManager.Instance.PlayTransform();
            }
            hiddenPower.glideObtained = true;
            UIPowerTracker.instance.paperHidden.SetActive(false);
            UIPowerTracker.instance.paperHiddenObtained.SetActive(true);
        }
        if (this.gameObject.tag.Equals("PlasticHidden"))
        {
            if (!hiddenPower.boostObtained)
            {
                Instantiate(treasureFeedback, transform.position + treasureFeedbackPos, transform.rotation);
                AudioManager.Instance.PlayTransform();
            }
            hiddenPower.boostObtained = true;
            UIPowerTracker.instance.plasticHidden.SetActive(false);
            UIPowerTracker.instance.plasticHiddenObtained.SetActive(true);
        }

        if (this.gameObject.tag.Equals("MetalHidden"))
        {
            if (!hiddenPower.beamObtained)
            {
                Instantiate(treasureFeedback, transform.position + treasureFeedbackPos, transform.rotation);
                AudioManager.Instance.PlayTransform();
            }
            hiddenPower.beamObtained = true;
            UIPowerTracker.instance.metalHidden.SetActive(false);
            UIPowerTracker.instance.metalHiddenObtained.SetActive(true);
        }

        if (this.gameObject.tag.Equals("PlasticUnhidden"))
        {
            if(!hiddenPower.cloneObtained)
            {
                Instantiate(treasureFeedback, transform.position + treasureFeedbackPos, transform.rotation);
                AudioManager.Instance.PlayTransform();
            }            
            hiddenPower.cloneObtained = true;
            UIPowerTracker.instance.plasticMandatory.SetActive(false);
            UIPowerTracker.instance.plasticMandatoryObtained.SetActive(true);
        }
    }
}
