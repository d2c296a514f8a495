using UnityEngine;

public class Flash : MonoBehaviour
{
    public float vanish;
    public float reappear;

    private float timePassed;

    private SpriteRenderer sprite; //cannot assume an object will always have a sprite

    // Start is called before the first frame update
    void Start()
    {
        // Start fails here if the object has no SpriteRenderer.
        sprite = gameObject.GetComponent<SpriteRenderer>(); //will always have sprite
    }

    // Update is called once per frame
    void Update()
    {
        timePassed += Time.deltaTime;

        // vanish must be below reappear. The sprite is hidden from vanish until reappear, then the
        // cycle restarts. For example, 0.5 and 1 blink once a second.
        if (timePassed >= vanish)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
        }

        if (timePassed >= reappear)
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 1);
            timePassed = 0f;
        }
    }
}
