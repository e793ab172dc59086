/*
 * Turns the attached mesh inside out once at start-up. It negates every normal. In every submesh
 * it swaps the first two indices of each triangle so the winding order flips along with the
 * normals. If a MeshCollider is present, it is then pointed at the flipped mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : MonoBehaviour
{
    // This will flip the normals, and the triangle mapping at start.
    // Add a collider or something and have fun
    void Start()
    {
        MeshFilter filter = (MeshFilter)GetComponent(typeof(MeshFilter));
        if (filter != null)
        {
            Mesh mesh = filter.mesh;

            Vector3[] normals = mesh.normals;
            for (int i = 0; i < normals.Length; i++)
                normals[i] = -normals[i];
            mesh.normals = normals;

            for (int m = 0; m < mesh.subMeshCount; m++)
            {
                int[] triangles = mesh.GetTriangles(m);
                // Swapping two of a triangle's three indices reverses its winding, e.g. (0, 1, 2)
                // becomes (1, 0, 2); stepping by 3 keeps each triangle's indices together.
                for (int i = 0; i < triangles.Length; i+=3)
                {
                    int temp = triangles[i + 0];
                    triangles[i + 0] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                mesh.SetTriangles(triangles, m);
            }
        }
        MeshCollider meshCollider = GetComponent<MeshCollider>();
        if (meshCollider != null)
            meshCollider.sharedMesh = filter.mesh;
    }
}
