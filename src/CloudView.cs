/*
 * Moves a cloud rightward under FireHotel.S from a random height between 374 and 600, and destroys
 * it once x passes 2048.
 */
using UnityEngine;
using SydaTia.Game;
public  class CloudView : MonoBehaviour  
{
    private float m_currentTime = 0.02f;
    private Vector3 m_startPosition = new Vector3(-1256, 374, 0);
    private Vector3 m_position = Vector3.zero;
    private float m_lastTime;

    void Awake ()
    {
        float startY = Random.Range(374f, 600f);
        m_startPosition = new Vector3(m_startPosition.x, startY, m_startPosition.z);
        transform.localPosition = m_startPosition;
        transform.localScale = Vector3.one;
        // SetParent keeps the world position, but the first Update tick rewrites localPosition
        // from m_position in the new parent's space.
        transform.SetParent(FireHotel.S.transform);

        m_position = m_startPosition;

    }

    void Update ()
	{
	    if (Time.realtimeSinceStartup - m_lastTime > m_currentTime)
	    {
	        m_lastTime = Time.realtimeSinceStartup;
            // Takes at most one 2-unit step per frame, and only after 0.02 s of real time has
            // passed.
            m_position = new Vector3(m_position.x + 2f , m_position.y, m_position.z);
            transform.localPosition = m_position;
            if (m_position.x > 2048)
            {
               Destroy(gameObject);
            }
        }
	}

    
}
