using UnityEngine;

/// <summary>
/// isVisible follows the renderer's visibility to any camera, including the scene view camera in
/// the editor.
/// </summary>
public class checkVisibility : MonoBehaviour {

    public bool isVisible;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Unity calls this only on objects with a Renderer.
    /// </summary>
    void OnBecameVisible()
    {
        isVisible = true;
        print("visible " + gameObject.name);
    }

    void OnBecameInvisible()
    {
        isVisible = false;
        print("in visible " + gameObject.name);
    }
}
