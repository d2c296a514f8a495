using UnityEngine;

public class AlternateSceneCameraManager : MonoBehaviour
{
    private GameObject[] stage;
    public string sceneName;
    private GameObject cameraController;
    // Start is called before the first frame update
    void Start()
    {
        // The named scene must be loaded. Its first root object is taken as the camera position to
        // copy.
        stage = UnityEngine.SceneManagement.SceneManager.GetSceneByName(sceneName).GetRootGameObjects();
        cameraController = stage[0];
        transform.position = cameraController.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
