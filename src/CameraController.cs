using UnityEngine;

public class CameraController : MonoBehaviour
{
	public GameObject player;		//Public variable to store a reference to the player game object

	private Vector3 offset;		//Private variable to store the offset distance between the player and camera
    private Vector3 lookDown;
    public float leftLimit;
    public float rightLimit;
    public float topLimit;
    public float bottomLimit;
    public float lookDownRange;

    private float horizontalCamPos;
    private float verticalCamPos;

    private Vector3 camPos;

    // Use this for initialization
    void Start ()
	{
        // Calculate and store the offset value by getting the distance between the player's position and camera's position.
        offset = transform.position - player.transform.position;
        // lookDownRange is added to y, so a negative value is needed to shift the view downward.
        lookDown = new Vector3(0, lookDownRange, 0);
    }
	
	// LateUpdate is called after Update each frame
	void LateUpdate () 
	{
        // C # USING CLAMP - UNITYDOCS DISCLAIMER - Clamps a value between a minimum
        // float and maximum float value.

        horizontalCamPos = player.transform.position.x + offset.x;
        verticalCamPos = player.transform.position.y + offset.y;

        // claim(value, minimum, maximum) namiting cameras movement horizontally left and right
        // limiting cameras movement vertically up and down

        camPos = new Vector3(Mathf.Clamp(horizontalCamPos, leftLimit, rightLimit),
                             Mathf.Clamp(verticalCamPos, bottomLimit, topLimit),
                             transform.position.z);

        // 5 * deltaTime at 60 fps closes about 8% of the remaining gap each frame, which gives a
        // smoothed follow.
        transform.position = Vector3.Lerp(transform.position, camPos, 5f * Time.deltaTime);

        if(Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            // This runs after the normal follow, so while the key is held the camera eases twice
            // per frame, the second time toward the shifted target.
            transform.position = Vector3.Lerp(transform.position, camPos + lookDown, 5f * Time.deltaTime);
        }
    }
}
