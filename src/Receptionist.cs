/*
 * Empty MonoBehaviour with no initialization or per-frame behavior.
 */
using UnityEngine;

public class Receptionist : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
