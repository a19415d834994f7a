/*
 * Culls terrain chunks by switching their objects on and off as the camera's bottom-left and
 * bottom-right viewport corners pass chunk end and start points, padded by offset. min and max are
 * the first and last active chunk indices, and each changes by one chunk per check. Start must run
 * before Update.
 */
using UnityEngine;

public class TerrainRenderer
{
    private ChunkPool chunkPool;
    private Transform transform;

    public Camera camera;
    public int min;
    public int max;
    public float offset = 10f;

    public TerrainRenderer(ChunkPool chunkPool, Camera camera, float offset)
    {
        this.chunkPool = chunkPool;
        this.camera = camera;
        this.offset = offset;
    }

    public void Start()
    {
        transform = chunkPool.GetTransform();
        min = 0;
        max = chunkPool.chunks.Count - 1;
    }
    
    public void Update()
    {
        if (camera == null)
            return;
        
        // The viewport corner is converted into the pool's local space so it compares directly
        // with chunk points.
        var toCheck = transform.InverseTransformPoint(camera.ViewportToWorldPoint(new Vector3(0, 0, Mathf.Abs(camera.transform.position.z) - transform.position.z)));

        // This hides the leftmost active chunk once the left edge passes its end point plus
        // offset.
        if (min <= chunkPool.chunks.Count - 1 && toCheck.x > chunkPool.GetChunkEndPoint(min).x + offset && chunkPool.chunks[min].chunkObject.activeSelf)
        {
            chunkPool.chunks[min].chunkObject.SetActive(false);
            min++;
        }

        if (min > 0 && toCheck.x < chunkPool.GetChunkEndPoint(min - 1).x + offset && !chunkPool.chunks[min - 1].chunkObject.activeSelf)
        {
            chunkPool.chunks[min - 1].chunkObject.SetActive(true);
            min--;
        }

        var toCheckEnd = transform.InverseTransformPoint(camera.ViewportToWorldPoint(new Vector3(1, 0, Mathf.Abs(camera.transform.position.z) - transform.position.z)));

        // The right side mirrors the left: the last chunk is hidden when the right edge falls
        // before its start minus offset.
        if (max >= 0 && toCheckEnd.x < chunkPool.GetChunkStartPoint(max).x - offset && chunkPool.chunks[max].chunkObject.activeSelf)
        {
            chunkPool.chunks[max].chunkObject.SetActive(false);
            max--;
        }

        if (max < chunkPool.chunks.Count - 1 && toCheckEnd.x > chunkPool.GetChunkStartPoint(max + 1).x - offset && !chunkPool.chunks[max + 1].chunkObject.activeSelf)
        {
            chunkPool.chunks[max + 1].chunkObject.SetActive(true);
            max++;
        }
    }

}
