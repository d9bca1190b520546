/*
 * Keeps one persistent instance that loads a semicolon-separated aircraft list and per-aircraft
 * livery files, then swaps the livery texture on each aircraft's material and remembers the
 * choice. Start reads from Resources: the list first, then each aircraft's textures file, so
 * livery arrays exist only for aircraft already on the list. Static methods go through the
 * instance set in Awake, so that Awake must have run first. Liveries load synchronously from
 * Resources, or through a coroutine that fills a placeholder texture for aircraft not from
 * Resources. The chosen livery index is saved in PlayerPrefs and reapplied by
 * RestoreSavedAircraftsTexture.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public class CustomAircraftController : MonoBehaviour {

    private static string ROOT_DIRECTORY = "Helicopter";
    private static string AIRCRAFT_LIST = "AircraftList.txt";
    private static string ICONS_FOLDER = "Icons";
    /// <summary>
    /// The AIRCRAFT_NAME token is replaced by each prefab name to build that aircraft's textures
    /// file name.
    /// </summary>
    private static string TEXTFILE_MASK = "AIRCRAFT_NAME-Textures.txt";
    /// <summary>
    /// Prefix of a PlayerPrefs key; the prefab name is appended for each aircraft.
    /// </summary>
    private static string SAVED_TEXTURE = "SAVED_TEXTURE";
    /// <summary>
    /// Each livery record in a textures file is three consecutive semicolon-separated fields: icon,
    /// texture, label.
    /// </summary>
    private static int TEXTFILE_FIELDS_ROW_COUNT = 3;

    private static CustomAircraftController instance;
    public Material[] listOfAircraftMaterial;
    public ArrayList listOfCustomAircraft = new ArrayList();
    private Texture2D[] listOfIconTexture;
    private string rootDirectory;

    void Awake()
    {
        // The object survives scene loads, and each new Awake overwrites the static instance that
        // every static method uses.
        DontDestroyOnLoad(this.gameObject);
        instance = this;
    }

    void Start()
    {
        LoadAircraftListFromResources();
        LoadTextfileInfoFromResources();
    }

    /// <summary>
    /// A plain void wrapper, so the coroutine can be started by method name, for example through
    /// SendMessage.
    /// </summary>
    void StartCoroutineLoadTextfileInfoFromStreamingAssets()
    {
        StartCoroutine(LoadTextfileInfoFromStreamingAssets());
    }

    public static ArrayList GetListOfCustomAircrafts()
    {
        // Returns the live list itself, so callers that change it change the controller's state.
        return instance.listOfCustomAircraft;
    }

    /// <summary>
    /// Replaces the instance's icon buffer with bufferSize new 1x1 textures (trilinear filtering,
    /// clamped, anisotropic level 9) and returns that buffer.
    /// </summary>
    public static Texture2D[] CreateTextureBuffer(int bufferSize)
    {
        instance.listOfIconTexture = null;

        instance.listOfIconTexture = new Texture2D[bufferSize];

        for (int i = 0; i < instance.listOfIconTexture.Length; i++)
        {
            Texture2D newTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
            newTexture.anisoLevel = 9;
            newTexture.filterMode = FilterMode.Trilinear;
            newTexture.wrapMode = TextureWrapMode.Clamp;
            instance.listOfIconTexture[i] = newTexture;
        }

        return instance.listOfIconTexture;
    }

    /// <summary>
    /// Linear search by exact prefab name; returns the first match, or null if there is none.
    /// </summary>
    public static CustomAircraft GetCustomAircraft(string prefabName)
    {
        foreach (CustomAircraft customAircraft in instance.listOfCustomAircraft)
        {
            if (customAircraft.prefabName == prefabName)
            {
                return customAircraft;
            }
        }

        return null;
    }

    private Material GetAircraftMaterial(string prefabName)
    {
        foreach (Material material in listOfAircraftMaterial)
        {
            // Substring match: prefab "Alpha" matches both "Alpha_Body" and "AlphaTwo_Body", and
            // whichever comes first in the array wins.
            if (material.name.Contains(prefabName))
            {
                return material;
            }
        }
        return null;
    }

    public static void ChangeAircraftTexture(string prefabName, int indexOfTexture)
    {
        Material material = instance.GetAircraftMaterial(prefabName);
        CustomAircraft customAircraft = GetCustomAircraft(prefabName);
        // The index is saved before the texture load starts, so the choice is stored whatever the
        // load later does.
        if (material)
        {
            SaveCurrentAircraftTexture(prefabName, indexOfTexture);

            // Resources liveries load synchronously. Other liveries get a blank 1x1 texture
            // assigned at once, which the coroutine fills when the load completes.
            if (customAircraft.fromResources)
            {
                material.mainTexture = GetTexture(customAircraft.listOfLiveryTexture[indexOfTexture]);
            }
            else
            {
                Texture2D newTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                newTexture.anisoLevel = 9;
                newTexture.filterMode = FilterMode.Trilinear;
                newTexture.wrapMode = TextureWrapMode.Clamp;
                GetTexture(newTexture, customAircraft.listOfLiveryTexture[indexOfTexture]);
                material.mainTexture = newTexture;
            }
        }
        else
        {
            Debug.LogError("No material found for aircraft " + prefabName);
        }
    }

    /// <summary>
    /// Reads AircraftList.txt from StreamingAssets, through WWW when the path contains "://" and by
    /// a direct file read otherwise. Each non-empty name becomes an aircraft not from Resources,
    /// and then the named method is called on callbackTarget. It also sets rootDirectory, which
    /// LoadTextfileInfoFromStreamingAssets uses.
    /// </summary>
    IEnumerator LoadAircraftListFromStreamingAssets(GameObject callbackTarget, string callbackTargetFucntion)
    {
        rootDirectory = Path.Combine(Application.streamingAssetsPath, ROOT_DIRECTORY);

        string textfilePath = Path.Combine(rootDirectory, AIRCRAFT_LIST);
        
        Debug.Log("textfilePath: " + textfilePath);

        string textfileContent;
        if (textfilePath.Contains("://"))
        {
            WWW www = new WWW(textfilePath);
            yield return www;
            textfileContent = www.text;
        }
        else
        {
            textfileContent = File.ReadAllText(textfilePath);
        }

        if (textfileContent != null)
        {
            // Example: " A; B ;;" trims to "A; B ;;" and splits into "A", " B ", "", ""; only A
            // and B are added.
            string[] listDirectoryInfo = textfileContent.Trim().Split(';');

            foreach (string directoryName in listDirectoryInfo)
            {
                if (directoryName.Trim().Length > 0)
                {
                    CustomAircraft customAircraft = new CustomAircraft();
                    customAircraft.fromResources = false;
                    customAircraft.prefabName = directoryName.Trim();

                    listOfCustomAircraft.Add(customAircraft);
                }
            }

            // The callback runs only after the list has been filled.
            callbackTarget.SendMessage(callbackTargetFucntion);
        }
        else
        {
            Debug.LogError("Aircraft list not found at: " + textfilePath);
        }

    }

    /// <summary>
    /// Same parsing as the StreamingAssets loader, but from a TextAsset in Resources, and it marks
    /// each entry fromResources.
    /// </summary>
    void LoadAircraftListFromResources() {
        // Drops the .txt extension, because Resources.Load takes paths without one.
        string textfilePath = ROOT_DIRECTORY + "/" + AIRCRAFT_LIST.Replace(".txt", string.Empty);

        TextAsset textfileContent = (TextAsset)Resources.Load(textfilePath, typeof(TextAsset));
        if (textfileContent != null)
        {
            string[] listDirectoryInfo = textfileContent.text.Trim().Split(';');

            foreach (string directoryName in listDirectoryInfo)
            {
                if (directoryName.Trim().Length > 0)
                {
                    CustomAircraft customAircraft = new CustomAircraft();
                    customAircraft.fromResources = true;
                    customAircraft.prefabName = directoryName.Trim();
                    
                    listOfCustomAircraft.Add(customAircraft);
                }
            }
        }
        else
        {
            Debug.LogError("Aircraft list not found at: " + textfilePath);
        }
    }

    /// <summary>
    /// Removes ".png" wherever it appears in the path, then loads through Resources; a missing
    /// image is logged and gives null.
    /// </summary>
    public static Texture2D GetTexture(string texturePath)
    {
        texturePath = texturePath.Replace(".png", string.Empty);
        return instance.LoadTextureFromResource(texturePath);
    }

    /// <summary>
    /// Same name as the method above but a different role: it starts an asynchronous load into the
    /// given texture and returns before the load completes.
    /// </summary>
    public static void GetTexture(Texture2D texture2D, string texturePath)
    {
        instance.StartCoroutine(instance.LoadTextureFromStreamingAssets(texture2D, texturePath));
    }

    Texture2D LoadTextureFromResource(string texturePath)
    {
        Texture2D texturePNG = (Texture2D)Resources.Load(texturePath, typeof(Texture2D));
        if (texturePNG != null)
        {
            return texturePNG;
        }
        else
        {
            Debug.LogError("Image not found: " + texturePath);
            return null;
        }
    }

    IEnumerator LoadTextureFromStreamingAssets(Texture2D texture2D, string texturePath)
    {
        WWW data = new WWW(texturePath);

        yield return data;

        // On error the texture keeps whatever it held, such as the 1x1 placeholder.
        if (string.IsNullOrEmpty(data.error))
        {
            data.LoadImageIntoTexture(texture2D);
        }
        else
        {
            Debug.LogError(data.error);
        }
    }

    /// <summary>
    /// For each listed aircraft, loads Helicopter/&lt;name&gt;/&lt;name&gt;-Textures from Resources
    /// and fills the three livery arrays; aircraft without such a file keep null arrays.
    /// </summary>
    void LoadTextfileInfoFromResources()
    {
        foreach (CustomAircraft customAircraft in listOfCustomAircraft)
        {
            string aircraftDirectory = Path.Combine(ROOT_DIRECTORY, customAircraft.prefabName);
            string textfileName = TEXTFILE_MASK.Replace("AIRCRAFT_NAME", customAircraft.prefabName);
            textfileName = textfileName.Replace(".txt", string.Empty);

            string textfilePath = Path.Combine(aircraftDirectory, textfileName);

            TextAsset textfileContent = (TextAsset)Resources.Load(textfilePath, typeof(TextAsset));
            if (textfileContent != null)
            {
                string[] listOfData = textfileContent.text.Trim().Split(';');

                // Integer division drops a trailing incomplete record: 7 fields give 2 records,
                // and the loop stops at i = 6 because 6 + 3 > 7.
                int recordCount = listOfData.Length / TEXTFILE_FIELDS_ROW_COUNT;

                customAircraft.listOfLabels = new string[recordCount];
                customAircraft.listOfLiveryIcons = new string[recordCount];
                customAircraft.listOfLiveryTexture = new string[recordCount];

                int indexOfRecord = 0;
                for (int i = 0; i + TEXTFILE_FIELDS_ROW_COUNT <= listOfData.Length; i += TEXTFILE_FIELDS_ROW_COUNT)
                {
                    // Field order within a record: i is the icon, i+1 the texture, i+2 the label.
                    customAircraft.listOfLabels[indexOfRecord] = listOfData[i + 2].Trim();
                    customAircraft.listOfLiveryTexture[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i + 1].Trim());
                    // Icons sit in an Icons subfolder and lose ".png"; the texture path keeps its
                    // extension, which GetTexture removes later.
                    customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(aircraftDirectory, ICONS_FOLDER);
                    customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(customAircraft.listOfLiveryIcons[indexOfRecord], listOfData[i].Trim().Replace(".png", string.Empty));
                    
                    indexOfRecord++;
                }
            }
        }
    }

    /// <summary>
    /// StreamingAssets counterpart built on rootDirectory, so LoadAircraftListFromStreamingAssets
    /// must run first. It keeps the .txt extension because it reads a real file, by WWW or
    /// directly.
    /// </summary>
    IEnumerator LoadTextfileInfoFromStreamingAssets()
    {
        foreach (CustomAircraft customAircraft in listOfCustomAircraft)
        {
            string aircraftDirectory = Path.Combine(rootDirectory, customAircraft.prefabName);
            string textfileName = TEXTFILE_MASK.Replace("AIRCRAFT_NAME", customAircraft.prefabName);

            string textfilePath = Path.Combine(aircraftDirectory, textfileName);

            string textfileContent;
            if (textfilePath.Contains("://"))
            {
                WWW www = new WWW(textfilePath);
                yield return www;
                textfileContent = www.text;
            }
            else
            {
                textfileContent = File.ReadAllText(textfilePath);
            }

            if (textfileContent != null)
            {
                string[] listOfData = textfileContent.Trim().Split(';');

                int recordCount = listOfData.Length / TEXTFILE_FIELDS_ROW_COUNT;

                customAircraft.listOfLabels = new string[recordCount];
                customAircraft.listOfLiveryIcons = new string[recordCount];
                customAircraft.listOfLiveryTexture = new string[recordCount];

                int indexOfRecord = 0;
                for (int i = 0; i + TEXTFILE_FIELDS_ROW_COUNT <= listOfData.Length; i += TEXTFILE_FIELDS_ROW_COUNT)
                {
                    customAircraft.listOfLabels[indexOfRecord] = listOfData[i + 2].Trim();
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        customAircraft.listOfLiveryIcons[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i].Trim());
                        Debug.Log("Icon: " + customAircraft.listOfLiveryIcons[indexOfRecord]);
                        customAircraft.listOfLiveryTexture[indexOfRecord] = Path.Combine(aircraftDirectory, listOfData[i + 1].Trim());
                        Debug.Log("Texture: " + customAircraft.listOfLiveryTexture[indexOfRecord]);
                    }
                    else
                    {
                        customAircraft.listOfLiveryIcons[indexOfRecord] = "file://" + Application.streamingAssetsPath + "/" + ROOT_DIRECTORY + "/" 
                            + customAircraft.prefabName + "/" + listOfData[i].Trim();
                        customAircraft.listOfLiveryTexture[indexOfRecord] = "file://" + Application.streamingAssetsPath + "/" + ROOT_DIRECTORY + "/" 
                            + customAircraft.prefabName + "/" + listOfData[i + 1].Trim();
                    }

                    indexOfRecord++;
                }
            }
        }
    }

    static void SaveCurrentAircraftTexture(string prefabName, int indexOfTexture) {
        // Stores index+1 so that 0, the PlayerPrefs default for a missing key, means no saved
        // livery; index 2 is saved as 3.
        PlayerPrefs.SetInt(SAVED_TEXTURE + prefabName, indexOfTexture+1);
    }

    public static void RestoreSavedAircraftsTexture()
    {
        foreach (CustomAircraft customAircraft in instance.listOfCustomAircraft)
        {
            // A stored 3 restores livery index 2; 0 or a missing key leaves the aircraft
            // unchanged.
            int indexOfTexture = PlayerPrefs.GetInt(SAVED_TEXTURE + customAircraft.prefabName);
            if (indexOfTexture > 0)
            {
                ChangeAircraftTexture(customAircraft.prefabName, indexOfTexture - 1);
            }
        }
    }

}
