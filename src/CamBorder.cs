using UnityEngine;

public class CamBorder : MonoBehaviour
{
    public Texture Cambrdr;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        // The border covers this camera's pixel area, and is drawn only while the RadarSystem
        // under the same root is disabled.
        if (!gameObject.transform.root.GetComponentInChildren<RadarSystem>().enabled)
            GUI.DrawTexture(new Rect(0, 0, (Screen.width) * (gameObject.camera.pixelRect.width / Screen.width), (Screen.height) * (gameObject.camera.pixelRect.height / Screen.height)), Cambrdr);
    }
}
