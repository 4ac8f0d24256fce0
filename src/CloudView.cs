using UnityEngine;
using SydaTia.Game;
public  class CloudView : MonoBehaviour  
{
    private float m_currentTime = 0.02f;
    private Vector3 vector3 = new Vector3(-1256, 374, 0);
    private Vector3 vector = Vector3.zero;
    private float m_lastTime;

    void Awake ()
    {
        float _y = Random.Range(374f, 600f);
        vector3 = new Vector3(vector3.x, _y, vector3.z);
        transform.localPosition = vector3;
        transform.localScale = Vector3.one;
        transform.SetParent(FireHotel.S.transform);

    vector = vector3;

    }

    void Update ()
	{
	    if (Time.realtimeSinceStartup - m_lastTime > m_currentTime)
	    {
	        m_lastTime = Time.realtimeSinceStartup;
            vector = new Vector3(vector.x + 2f , vector.y, vector.z);
            transform.localPosition = vector;
            if (vector.x > 2048)
            {
               Destroy(gameObject);
            }
        }
	}

    
}
