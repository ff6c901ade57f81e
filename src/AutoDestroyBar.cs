/*
 * Destroys its object once it sits more than 10 units below the first child of the object tagged
 * SnakeManager; it does nothing while that object has no children.
 */
using UnityEngine;

public class AutoDestroyBar : MonoBehaviour
{
    [Header("Snake Movement")]
    private SnakeMovement SM;

    void Start()
    {
        SM = GameObject.FindGameObjectWithTag("SnakeManager").GetComponent<SnakeMovement>();
    }

    void Update()
    {
        if (SM.transform.childCount > 0)
        {
            if (transform.position.y - SM.transform.GetChild(0).position.y < -10)
            {
                Destroy(gameObject);
            }
        }
    }
}
