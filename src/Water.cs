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
    Vector3[] vs;
    int[] ts;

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
        vs = new Vector3[count];
        ts = new int[count];
        // Phase step per segment. Across all segments the phase advances duandis * π, so duandis 2
        // shows one full sine period with height ±1.
        float temp = duandis * Mathf.PI / duan;

        int track = 0;
        for (int i = 0; i < duan; i++)
        {
            // Example: length 10 and duan 10 make segment 0 span x from -5 to -4.
            float thisx = i * length / duan - length / 2f;
            float nextx = (i + 1) * length / duan - length / 2f;
            float thisy = Mathf.Sin(TimeDur + (i * temp));
            float nexty = Mathf.Sin(TimeDur + (i + 1) * temp);

            // Top surface: two triangles spanning the segment from z = width to z = -width.
            vs[track] = new Vector3(thisx, thisy, width);
            vs[track + 1] = new Vector3(nextx, nexty, -width);
            vs[track + 2] = new Vector3(thisx, thisy, -width);

            vs[track + 3] = new Vector3(thisx, thisy, width);
            vs[track + 4] = new Vector3(nextx, nexty, width);
            vs[track + 5] = new Vector3(nextx, nexty, -width);
            // Front face at z = -width, running from the wave down to -hight.
            vs[track + 6] = new Vector3(thisx, thisy, -width);
            vs[track + 7] = new Vector3(nextx, -hight, -width);
            vs[track + 8] = new Vector3(thisx, -hight, -width);

            vs[track + 9] = new Vector3(thisx, thisy, -width);
            vs[track + 10] = new Vector3(nextx, nexty, -width);
            vs[track + 11] = new Vector3(nextx, -hight, -width);
            // Back face at z = +width.
            vs[track + 12] = new Vector3(thisx, thisy, width);
            vs[track + 13] = new Vector3(thisx, -hight, width);
            vs[track + 14] = new Vector3(nextx, -hight, width);

            vs[track + 15] = new Vector3(thisx, thisy, width);
            vs[track + 16] = new Vector3(nextx, -hight, width);
            vs[track + 17] = new Vector3(nextx, nexty, width);

            // Bottom face at y = -hight.
            vs[track + 18] = new Vector3(thisx, -hight, width);
            vs[track + 19] = new Vector3(thisx, -hight, -width);
            vs[track + 20] = new Vector3(nextx, -hight, -width);
            vs[track + 21] = new Vector3(thisx, -hight, width);
            vs[track + 22] = new Vector3(nextx, -hight, -width);
            vs[track + 23] = new Vector3(nextx, -hight, width);

            track = track + 24;
        }

        float tempy = Mathf.Sin(TimeDur);
        // Left cap at x = -length/2, using the wave height at phase TimeDur.
        vs[vs.Length - 12] = new Vector3(-length / 2f, tempy, width);
        vs[vs.Length - 11] = new Vector3(-length / 2f, -hight, -width);
        vs[vs.Length - 10] = new Vector3(-length / 2f, -hight, width);
        vs[vs.Length - 9] = new Vector3(-length / 2f, tempy, width);
        vs[vs.Length - 8] = new Vector3(-length / 2f, tempy, -width);
        vs[vs.Length - 7] = new Vector3(-length / 2f, -hight, -width);
        float tempy2 = Mathf.Sin(TimeDur + duan * temp);
        // Right cap at x = length/2, using the wave height at the final phase.
        vs[vs.Length - 6] = new Vector3(length / 2f, tempy2, width);
        vs[vs.Length - 5] = new Vector3(length / 2f, -hight, width);
        vs[vs.Length - 4] = new Vector3(length / 2f, -hight, -width);
        vs[vs.Length - 3] = new Vector3(length / 2f, tempy2, width);
        vs[vs.Length - 2] = new Vector3(length / 2f, -hight, -width);
        vs[vs.Length - 1] = new Vector3(length / 2f, tempy2, -width);

        // Each three consecutive vertices form one triangle, so no vertex is shared between faces.
        for (int i = 0; i < ts.Length; i++)
        {
            ts[i] = i;
        }
        if (mesh != null)
            Destroy(mesh);
        mesh = new Mesh();
        GetComponent<MeshFilter>().mesh = mesh;
        mesh.vertices = vs;
        mesh.triangles = ts;
    }
}
