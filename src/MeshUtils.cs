/*
 * Merges a list of meshes into one new Mesh and returns it with the caller's material array in a
 * CombinedMeshes value.
 */
using UnityEngine;

public struct CombinedMeshes 
{
    public Mesh mesh;
    public Material[] materials;

    public CombinedMeshes(Mesh mesh, Material[] materials)
    {
        this.mesh = mesh;
        this.materials = materials;
    }
}

public static class MeshUtils
{
    // Combines a list of meshes into a new mesh with one submesh per input mesh
    public static CombinedMeshes CombineMeshes(System.Collections.Generic.List<Mesh> meshes, Material[] materials)
    {
        CombineInstance[] combine = new CombineInstance[meshes.Count];


        for (int i = 0; i < meshes.Count; i++)
        {
            combine[i].mesh = meshes[i];
            // The identity transform keeps every vertex at its original local position.
            combine[i].transform = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
        }

        var newMesh = new Mesh();
        // Passing false keeps each input as its own submesh, so material i should belong to mesh
        // i.
        newMesh.CombineMeshes(combine, false);
        return new CombinedMeshes(newMesh, materials);

    }
}
