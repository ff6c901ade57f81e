using UnityEngine;

// Moves the snake: this script sits on the object tagged SnakeManager, whose first child is the head.
public class SnakeMovement : MonoBehaviour
{
    public float speed = 5;

    // Update is called once per frame
    void Update()
    {
        if (transform.childCount > 0)
        {
            Transform head = transform.GetChild(0);
            head.position += Vector3.up * speed * Time.deltaTime;
        }
    }
}
