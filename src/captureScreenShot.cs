using UnityEngine;

/// <summary>
/// Every left click writes a screenshot to myName at supersize factor 1, reusing the same name each
/// time.
/// </summary>
public class captureScreenShot : MonoBehaviour {

    public string myName;

    // Use this for initialization
    void Start()
    {
            
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Application.CaptureScreenshot(myName, 1);
        }
    }
}
