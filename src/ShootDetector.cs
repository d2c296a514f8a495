using UnityEngine;

public class ShootDetector : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter2D (Collider2D collision)
    {

        if (collision.gameObject.tag.Equals("Player"))
        {
            // inRange is static, so every CockroachController shares it, and one detector's exit
            // clears it for all of them.
            CockroachController.inRange = true;
        }
    }

    void OnTriggerExit2D (Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            CockroachController.inRange = false;
        }
    }


}
