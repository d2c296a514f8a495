/*
 * Runs a two-row volume menu. The up and down keys move this pointer between an effects row and a
 * music row. The left and right keys change that row's integer level between 0 and maxVolume and
 * enlarge the matching arrow for one frame. Each frame both sliders are set to their level divided
 * by maxVolume.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public Slider sfxBar;
    public Slider musicBar;
    private int currentSfxVolume; //unused tool. plan to use to make sfx stronger/louder
    private int currentMusicVolume;
    
    public float maxVolume;

    private float sfxPos;
    private float musicPos;
    
    /// <summary>
    /// The vertical distance from the effects row down to the music row.
    /// </summary>
    private const float gap = 0.75f;
    
    public GameObject rightArrow; //replaces +/- symbol on keyboard
    public GameObject leftArrow; //arrow grows as it is clicked

    private Vector3 defaultScale;

    // Start is called before the first frame update
    void Start()
    {
        // Both levels start at 0, so the bars start empty. maxVolume must be positive for the
        // ratio to stay between 0 and 1.
        sfxBar.value = currentSfxVolume / maxVolume;
        musicBar.value = currentMusicVolume / maxVolume;

        sfxPos = transform.position.y;
        musicPos = transform.position.y - gap;

        // Taken from the right arrow and reused for the left one, so both arrows are expected to
        // share one scale.
        defaultScale = rightArrow.transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Resetting first means an arrow grown below stays larger only for the frame its key was
        // released.
        rightArrow.transform.localScale = defaultScale;
        leftArrow.transform.localScale = defaultScale;

        if (Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S))
        {
            transform.position = new Vector2(transform.position.x, musicPos);
        }

        else if (Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W))
        {
            transform.position = new Vector2(transform.position.x, sfxPos);
        }

        // Exact comparison works because the pointer's y is only ever assigned sfxPos or musicPos.
        if (transform.position.y == sfxPos)
        {
            if ((Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)) && currentSfxVolume < maxVolume)
            {
                print(currentSfxVolume); //print doesnt do anything. thats why unused tool
                currentSfxVolume += 1;
                rightArrow.transform.localScale = rightArrow.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
            }
            else if ((Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)) && currentSfxVolume > 0)
            {
                print(currentSfxVolume); //print doesnt do anything. thats why unused tool
                currentSfxVolume -= 1;
                leftArrow.transform.localScale = leftArrow.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
            }
        }

        else if (transform.position.y == musicPos)
        {
            if ((Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)) && currentMusicVolume < maxVolume)
            {
                print(currentMusicVolume);
                currentMusicVolume += 1;
                rightArrow.transform.localScale = rightArrow.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
            }
            else if ((Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)) && currentMusicVolume > 0)
            {
                print(currentMusicVolume);
                currentMusicVolume -= 1;
                leftArrow.transform.localScale = leftArrow.transform.localScale + new Vector3(0.1f, 0.1f, 0.1f);
            }
        }

        // An int divided by a float gives a float ratio: level 3 with maxVolume 10 sets the bar to
        // 0.3.
        sfxBar.value = currentSfxVolume / maxVolume;
        musicBar.value = currentMusicVolume / maxVolume;
    }
}
