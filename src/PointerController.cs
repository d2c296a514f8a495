/*
 * Drives a four-row menu pointer. The up and down keys step its y between four stored rows spaced
 * one gap apart. Space, Return or keypad Enter then acts on the current row by loading a scene or
 * quitting. Rows are found by comparing the pointer's y with the stored values; this works because
 * y is only ever set to one of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PointerController : MonoBehaviour
{
    private float initialPos;
    private float secondPos;
    private float thirdPos;
    private float fourthPos;

    public bool disableFourthPos;
    public float gap;
    
    public string sceneName1;
    public string sceneName2;
    public string sceneName3;

    void Start()
    {
        initialPos = transform.position.y;
        secondPos = transform.position.y - gap;
        thirdPos = transform.position.y - (gap * 2);
        // With a starting y of 2 and a gap of 0.5, the rows are 2, 1.5, 1 and 0.5, so a positive
        // gap puts each later row lower.
        fourthPos = transform.position.y - (gap * 3);
        
        transform.position = new Vector2(transform.position.x, initialPos);
        
    }
    
    // Update is called once per frame
    void Update()
    {
        //pointer moves up and down to signal where user is selecting
        if ((Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S)) && transform.position.y == initialPos)
        {
            // The else-if chain allows one step per frame. With separate ifs, a released down key
            // at the first row would also match the second-row test and skip a row.
            transform.position = new Vector2(transform.position.x, secondPos);
        }
        
        else if ((Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W)) && transform.position.y == secondPos)
        {
            transform.position = new Vector2(transform.position.x, initialPos);
        }
        
        else if ((Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S)) && transform.position.y == secondPos)
        {
            transform.position = new Vector2(transform.position.x, thirdPos);
        }
        
        else if ((Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W)) && transform.position.y == thirdPos)
        {
            transform.position = new Vector2(transform.position.x, secondPos);
        }
        
        else if ((Input.GetKeyUp(KeyCode.DownArrow) || Input.GetKeyUp(KeyCode.S)) && transform.position.y == thirdPos)
        {
            // Down at the bottom row and up at the top row match no branch, so the pointer stays
            // where it is.
            transform.position = new Vector2(transform.position.x, fourthPos);
        }
        
        else if ((Input.GetKeyUp(KeyCode.UpArrow) || Input.GetKeyUp(KeyCode.W)) && transform.position.y == fourthPos)
        {
            transform.position = new Vector2(transform.position.x, thirdPos);
        }
        
        //instructs game based on what key is pressed
        else if (Input.GetKeyUp(KeyCode.Space) || Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
        {
            if (transform.position.y == initialPos) //VIEW CONTROLS condition
            {
                SceneManager.LoadScene(sceneName1);
            }

            else if (transform.position.y == secondPos) //VIEW CREDITS condition
            {
                // Note the mapping: the second row loads sceneName3 and the third row loads
                // sceneName2.
                SceneManager.LoadScene(sceneName3);
            }

            else if (transform.position.y == thirdPos) //START condition
            {
                SceneManager.LoadScene(sceneName2);
            }
            
            else if (transform.position.y == fourthPos) //EXIT condition
            {
                // Application.Quit has no effect when running in the editor.
                Application.Quit();
            }
            
        }
    }
}
