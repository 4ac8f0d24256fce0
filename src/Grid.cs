/*
 * Builds a flat grid of unit squares on this object's MeshFilter. Vertices and UVs are set at
 * once. The coroutine then adds two triangles per cell, reassigning triangles and normals and
 * waiting waitTime after each cell, so the grid fills in visibly row by row.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class Grid : MonoBehaviour
{
    public float waitTime;

    public int xSize, ySize;
    Mesh mesh;
    Vector3[] vertices;

    void Awake()
    {
        StartCoroutine("Generate");
    }

    IEnumerator Generate()
    {
        WaitForSeconds wait = new WaitForSeconds(waitTime);


        GetComponent<MeshFilter>().mesh = mesh = new Mesh();
        mesh.name = "Procedural Grid";
        // Example: xSize 2 and ySize 1 give 3 × 2 = 6 vertices, stored row by row, with UVs from 0
        // to 1 on each axis.
        vertices = new Vector3[(xSize + 1) * (ySize + 1)];
        Vector2[] uv = new Vector2[vertices.Length];
        for (int i = 0, y = 0; y <= ySize; y++)
        {
            for (int x = 0; x <= xSize; x++, i++)
            {
                vertices[i] = new Vector3(x, y);
                uv[i] = new Vector2((float)x / xSize, (float)y / ySize);
            }
        }
        mesh.vertices = vertices;
        mesh.uv = uv;


        int[] triangles = new int[xSize * ySize * 6];
        // vi is bumped once more at each row end to skip that row's last vertex, since xSize cells
        // use xSize + 1 vertices.
        for (int ti = 0, vi = 0, y = 0; y < ySize; y++, vi++)
        {
            for (int x = 0; x < xSize; x++, ti += 6, vi++)
            {
                triangles[ti] = vi;
                triangles[ti + 3] = triangles[ti + 2] = vi + 1;
                triangles[ti + 4] = triangles[ti + 1] = vi + xSize + 1;
                triangles[ti + 5] = vi + xSize + 2;
                mesh.triangles = triangles;
                mesh.RecalculateNormals();
                yield return wait;
            }
        }
    }
}
