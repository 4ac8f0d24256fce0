/*
 * While IsTest is set, rebuilds a box-shaped water mesh every frame, with a top that follows a
 * sine wave. The length along x is split into duan segments, and each segment gets 24 unshared
 * vertices forming eight triangles. Two end caps close x = ±length/2. TimeDur is the wave phase,
 * the bottom sits at y = -hight and the sides sit at z = ±width.
 */
using UnityEngine;

public class Water : MonoBehaviour
{

    public int duan = 10;
    public float length = 10;
    public int width = 3;
    public int hight = 10;
    public float duandis = 2;
    public float SinMax = 1;

    Mesh mesh;
    Vector3[] vertices;
    int[] triangles;

    public bool IsTest;
    public float TimeDur;

    void Update()
    {
        if (IsTest)
        {
            CheckUpdate();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            ReCover();
        }
    }

    void ReCover()
    {

    }

    void CheckUpdate()
    {
        // The array holds ((duan + 1) * 8 + 4) * 3 entries. The loop fills 24 * duan entries from
        // the start, and the caps fill the last 12. Example: duan 10 gives 276 entries, with
        // segments in 0–239 and caps in 264–275.
        int count = ((duan + 1) * 2 * 4 + 4) * 3;
        vertices = new Vector3[count];
        triangles = new int[count];
        // Phase step per segment. Across all segments the phase advances duandis * π, so duandis 2
        // shows one full sine period with height ±1.
        float phaseStep = duandis * Mathf.PI / duan;

        int track = 0;
        for (int i = 0; i < duan; i++)
        {
            // Example: length 10 and duan 10 make segment 0 span x from -5 to -4.
            float thisx = i * length / duan - length / 2f;
            float nextx = (i + 1) * length / duan - length / 2f;
            float thisy = Mathf.Sin(TimeDur + (i * phaseStep));
            float nexty = Mathf.Sin(TimeDur + (i + 1) * phaseStep);

            // Top surface: two triangles spanning the segment from z = width to z = -width.
            vertices[track] = new Vector3(thisx, thisy, width);
            vertices[track + 1] = new Vector3(nextx, nexty, -width);
            vertices[track + 2] = new Vector3(thisx, thisy, -width);

            vertices[track + 3] = new Vector3(thisx, thisy, width);
            vertices[track + 4] = new Vector3(nextx, nexty, width);
            vertices[track + 5] = new Vector3(nextx, nexty, -width);
            // Front face at z = -width, running from the wave down to -hight.
            vertices[track + 6] = new Vector3(thisx, thisy, -width);
            vertices[track + 7] = new Vector3(nextx, -hight, -width);
            vertices[track + 8] = new Vector3(thisx, -hight, -width);

            vertices[track + 9] = new Vector3(thisx, thisy, -width);
            vertices[track + 10] = new Vector3(nextx, nexty, -width);
            vertices[track + 11] = new Vector3(nextx, -hight, -width);
            // Back face at z = +width.
            vertices[track + 12] = new Vector3(thisx, thisy, width);
            vertices[track + 13] = new Vector3(thisx, -hight, width);
            vertices[track + 14] = new Vector3(nextx, -hight, width);

            vertices[track + 15] = new Vector3(thisx, thisy, width);
            vertices[track + 16] = new Vector3(nextx, -hight, width);
            vertices[track + 17] = new Vector3(nextx, nexty, width);

            // Bottom face at y = -hight.
            vertices[track + 18] = new Vector3(thisx, -hight, width);
            vertices[track + 19] = new Vector3(thisx, -hight, -width);
            vertices[track + 20] = new Vector3(nextx, -hight, -width);
            vertices[track + 21] = new Vector3(thisx, -hight, width);
            vertices[track + 22] = new Vector3(nextx, -hight, -width);
            vertices[track + 23] = new Vector3(nextx, -hight, width);

            track = track + 24;
        }

        float leftY = Mathf.Sin(TimeDur);
        // Left cap at x = -length/2, using the wave height at phase TimeDur.
        vertices[vertices.Length - 12] = new Vector3(-length / 2f, leftY, width);
        vertices[vertices.Length - 11] = new Vector3(-length / 2f, -hight, -width);
        vertices[vertices.Length - 10] = new Vector3(-length / 2f, -hight, width);
        vertices[vertices.Length - 9] = new Vector3(-length / 2f, leftY, width);
        vertices[vertices.Length - 8] = new Vector3(-length / 2f, leftY, -width);
        vertices[vertices.Length - 7] = new Vector3(-length / 2f, -hight, -width);
        float rightY = Mathf.Sin(TimeDur + duan * phaseStep);
        // Right cap at x = length/2, using the wave height at the final phase.
        vertices[vertices.Length - 6] = new Vector3(length / 2f, rightY, width);
        vertices[vertices.Length - 5] = new Vector3(length / 2f, -hight, width);
        vertices[vertices.Length - 4] = new Vector3(length / 2f, -hight, -width);
        vertices[vertices.Length - 3] = new Vector3(length / 2f, rightY, width);
        vertices[vertices.Length - 2] = new Vector3(length / 2f, -hight, -width);
        vertices[vertices.Length - 1] = new Vector3(length / 2f, rightY, -width);

        // Each three consecutive vertices form one triangle, so no vertex is shared between faces.
        for (int i = 0; i < triangles.Length; i++)
        {
            triangles[i] = i;
        }
        if (mesh != null)
            Destroy(mesh);
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        mesh.vertices = vertices;
        mesh.triangles = triangles;
    }
}
