using UnityEngine;

public class DigitTally : MonoBehaviour
{
    public EnemyDefeatedTracker enemyTracker;
    private int enemiesLeft;
    public bool firstDigit;
    private int selectDigit;
    private GameObject correctDigit; //corresponds to selectDigit
    
    private float timePassed;
    private float uiDuration;

    public GameObject rewardingStars; //particle system instantiated when the player defeats every enemy
    public Transform starPos;

    // Start is called before the first frame update
    void Start()
    {
        // Remaining count, e.g. 23 total minus 5 defeated gives 18.
        enemiesLeft = enemyTracker.totalEnemies - enemyTracker.enemiesDefeated;
        
        if (firstDigit)
        {
            // Tens digit by integer division: 18 / 10 = 1.
            selectDigit = enemiesLeft / 10; //masks out first digit. shouldnt render if it's 0
        }

        else
        {
            // Ones digit: 18 % 10 = 8. Only the ones-digit object schedules the cheer or boo, so
            // it sounds once per tally.
            selectDigit = enemiesLeft % 10;

            if (enemyTracker.defeatedAll)
            {
                // The 1.6 s delay lets the 0.3 s slam sound play first.
                Invoke( nameof(Encourage), 1.6f);
            }
            else
            {
                Invoke( nameof(Discourage), 1.6f);
            }
        }

        Invoke(nameof(PlaySlam), 0.3f);
    } //at start, tallys up countdown

    // Update is called once per frame
    void Update()
    {
        // The child index equals the digit, so children 0 to 9 must be ordered as digit sprites 0
        // to 9.
        switch (selectDigit) //chooses which sprite renders depending on selectDigit's integer value
        {
            case 0:
                correctDigit = gameObject.transform.GetChild(0).gameObject;
                break;
            case 1:
                correctDigit = gameObject.transform.GetChild(1).gameObject;
                break;
            case 2:
                correctDigit = gameObject.transform.GetChild(2).gameObject;
                break;
            case 3:
                correctDigit = gameObject.transform.GetChild(3).gameObject;
                break;
            case 4:
                correctDigit = gameObject.transform.GetChild(4).gameObject;
                break;
            case 5:
                correctDigit = gameObject.transform.GetChild(5).gameObject;
                break;
            case 6:
                correctDigit = gameObject.transform.GetChild(6).gameObject;
                break;
            case 7:
                correctDigit = gameObject.transform.GetChild(7).gameObject;
                break;
            case 8:
                correctDigit = gameObject.transform.GetChild(8).gameObject;
                break;
            case 9:
                correctDigit = gameObject.transform.GetChild(9).gameObject;
                break;
        }
        
        // Activation is repeated every frame, and nothing here deactivates a digit.
        correctDigit.SetActive(true);

    }

    void Encourage() //replaces EnemyDefeatedTracker script, not confident it was working properly.
    {
        Instantiate(rewardingStars, starPos.position, transform.rotation);
        AudioManager.Instance.PlayLevelCheerSound();
    }

    void Discourage()
    {
        AudioManager.Instance.PlayLevelBooSound();
    }

    public void PlaySlam() //lets it show up during end of level UI screen
    {
        AudioManager.Instance.PlayScoreBang();
    }
}
