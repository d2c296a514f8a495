using UnityEngine;

public class MegaBinController : MonoBehaviour
{
    public static MegaBinController instance;
    public static bool onPlatform;

    public Animator anim;
    public bool godMode;
    public bool isTransformed;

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
        // Pause reacts only on the frame its key is released, so it runs every frame.
        gameplayUi.Pause();
    }

    public void ReturnToNormal()
    {
        isTransformed = false;
    }

    public void Die()
    {
        MegaBinHealthManager.instance.currentHP = 0;
        anim.SetTrigger("Dead");
        gameplayUi.DeathUI();
    }
}
