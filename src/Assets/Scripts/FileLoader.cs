/*
 * Opens a native single-file picker limited to png, jpg and jpeg. It reads the chosen file and
 * turns it into a Sprite with a centred pivot, or returns null when nothing existing was picked.
 */
using SFB;
using Ookii.Dialogs;
using System.IO;
using UnityEngine;
using Michsky.UI.Heat;
public class FileLoader : MonoBehaviour
{
    public Sprite LoadImageFile()
    {
        var extensions = new[] {
                new ExtensionFilter("Image Files", "png", "jpg", "jpeg" ),
                
            };
        var paths = StandaloneFileBrowser.OpenFilePanel("Select Image", "", extensions, false);

        Texture2D texture = null;
        if (paths != null && paths.Length > 0 && File.Exists(paths[0]))
        {
            byte[] filedata = File.ReadAllBytes(paths[0]);
            // The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded
            // image.
            texture = new Texture2D(2, 2);
            texture.LoadImage(filedata);
        }
        else
        {
            Debug.LogWarning("File Does not exist");
            return null;
        }



        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));


    }

}
