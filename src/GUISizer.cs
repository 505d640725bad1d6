using UnityEngine;
 
/// <summary>
/// Scales immediate-mode GUI drawn for a fixed wid x heig design area to the screen. Each BeginGUI
/// must be followed by EndGUI, which restores the saved matrix.
/// </summary>
public static class GUISizer
{
    static float w, h, aspect;
    public static float scale;
    public static Vector3 offset;
    static Matrix4x4 curMat;
    static Matrix4x4 m = new Matrix4x4();
 
    public static void BeginGUI(float wid, float heig, bool withOffset)
    {
        curMat = GUI.matrix;
        // EndGUI zeroes w and h, so the next BeginGUI always rebuilds the matrix.
        if (w != Screen.width || h != Screen.height)
        {
            m = new Matrix4x4();
            w = (float)Screen.width; h = (float)Screen.height;
            offset = Vector3.zero;
            aspect = w / h;
            scale = 1;
            // A screen narrower than the design fits to width. For example, an 800x600 design on
            // 1280x1024 gives scale 1.6 and offset.y 32.
            if (aspect < wid / heig)
            {
                scale = (float)Screen.width / wid;
                if (withOffset)
                    offset.y = (Screen.height - heig * scale) * 0.5f;
                else
                    offset.y = 0;
            }
            else
            {
                scale = (float)Screen.height / heig;
                if (withOffset)
                    offset.x = (Screen.width - wid * scale) * 0.5f;
                else
                    offset.x = 0;
            }
            m.SetTRS(offset, Quaternion.identity, Vector3.one * scale);
        }
        GUI.matrix *= m;
    }
 
    public static void EndGUI()
    {
        GUI.matrix = curMat;
        w = 0; h = 0;
    }
}
