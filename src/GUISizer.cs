using UnityEngine;
 
/// <summary>
/// Scales immediate-mode GUI drawn for a fixed width x height design area to the screen. Each BeginGUI
/// must be followed by EndGUI, which restores the saved matrix.
/// </summary>
public static class GUISizer
{
    static float w, h, aspect;
    public static float scale;
    public static Vector3 offset;
    static Matrix4x4 curMat;
    static Matrix4x4 m = new Matrix4x4();
 
    public static void BeginGUI(float width, float height, bool withOffset)
    {
        curMat = GUI.matrix;
        // EndGUI zeroes w and h, so the next BeginGUI always rebuilds the matrix.
        if (w != Screen.width || h != Screen.height)
        {
            m = new Matrix4x4();
            w = Screen.width; h = Screen.height;
            offset = Vector3.zero;
            aspect = w / h;
            scale = 1;
            // A screen narrower than the design fits to width. For example, an 800x600 design on
            // 1280x1024 gives scale 1.6 and offset.y 32.
            if (aspect < width / height)
            {
                scale = Screen.width / width;
                if (withOffset)
                    offset.y = (Screen.height - height * scale) * 0.5f;
                else
                    offset.y = 0;
            }
            else
            {
                scale = Screen.height / height;
                if (withOffset)
                    offset.x = (Screen.width - width * scale) * 0.5f;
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
