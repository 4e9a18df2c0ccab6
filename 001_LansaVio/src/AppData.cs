/*
 * Shares icon data app-wide; isDevMode is read from AppConfig once, at type initialization.
 */
using UnityEngine;

public class AppData : Singleton<AppData>
{
    public string iconUrl;
    public Sprite iconSprite;
    
    public static bool isEditorTerrain { get; set; }
    public static bool isDevMode = AppConfig.GetBool("isDevMode");
}
