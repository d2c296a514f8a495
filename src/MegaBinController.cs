using UnityEngine;

public class MegaBinController : MonoBehaviour
{
    public static MegaBinController instance;
    public static bool onPlatform;

    public Animator anim;
    public bool godMode;
    public bool isTransformed;

    private bool isDead;
    private GameplayUI gameplayUi;

    void Awake()
    {
        instance = this;
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        gameplayUi = GetComponent<GameplayUI>();
        gameplayUi.UIInit();
    }

    // Update is called once per frame
    void Update()
    {
        // Pause and the death fade both move one step a call, so they run every frame.
        gameplayUi.Pause();

        if (isDead)
        {
            gameplayUi.DeathUI();
        }
    }

    public void ReturnToNormal()
    {
        isTransformed = false;
    }

    public void Die()
    {
        MegaBinHealthManager.instance.currentHP = 0;
        anim.SetTrigger("Dead");
        isDead = true;
    }
}
