/*
 * Switches this object's first material to the Standard shader, then scrolls its main texture
 * offset each frame by Speed scaled by 0.3 per second.
 */
using UnityEngine;



public class testuv : MonoBehaviour
{
    public Vector2 Speed;//UV坐标的偏移速率  
    private float x;//最终坐标  
    private float y;//最终坐标  
    private Material m_material;
    void Start()
    {
        Shader newshader = Shader.Find("Standard");
        m_material = GetComponent<Renderer>().materials[0];
        m_material.shader = newshader;

    }

    public void Update()
    {

        x -= Speed.x * Time.deltaTime*0.3f;
        y -= Speed.y * Time.deltaTime*0.3f;
        m_material.SetTextureOffset("_MainTex", new Vector2(x, y));
    }
}
