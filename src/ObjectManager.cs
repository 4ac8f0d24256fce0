/*
 * Destroys every child of this object on each physics step.
 */
using UnityEngine;

public class ObjectManager : MonoBehaviour
{
    private void Start()
    {
    }

    void FixedUpdate()
    {
        
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // Destroy is deferred, so childCount stays fixed during the loop and every child
                // is reached.
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }
}
