using UnityEngine;

// This script is responsible for moving the camera
public class CameraMovement : MonoBehaviour
{

    [Header("Snake Container")]
    public Transform SnakeContainer;

    Vector3 initialCameraPos;

    // Use this for initialization
    void Start()
    {
        initialCameraPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (SnakeContainer.childCount > 0)
        {
            // The target is the first child's y minus half the orthographic size, offset from the
            // start position. For example, child y 20 and size 10 give +15. Each frame the camera
            // moves 10% of the way there.
            transform.position = Vector3.Slerp(transform.position, initialCameraPos + new Vector3(0, SnakeContainer.GetChild(0).position.y - Camera.main.orthographicSize / 2, 0), 0.1f);
        }
    }
}
