using UnityEngine;
using System.Collections.Generic;

public static class ChildrenUtils
{
    // Gets the children based on the transforms that are children, Returns a list of them
    public static List<GameObject> GetChildren(GameObject gameObject)
    {
        List<GameObject> gameObjects = new List<GameObject>();
        // Includes inactive objects and all nested descendants, not just direct children.
        var transforms = gameObject.GetComponentsInChildren<Transform>(true);
        foreach (var transform in transforms)
        {
            // Any descendant with the same name as the parent is left out, as is the parent
            // itself.
            if (transform.gameObject.name != gameObject.name)
                gameObjects.Add(transform.gameObject);
        }

        return gameObjects;
    }

    // Destroys the children in a list of them
    public static void DestroyChildren(GameObject gameObject)
    {
        List<GameObject> gameObjects = GetChildren(gameObject);

        foreach (var temp in gameObjects)
        {
            // Unity destroys these at the end of the frame, so they still exist until then.
            GameObject.Destroy(temp);
        }
    }
}
