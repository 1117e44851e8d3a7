using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes by name; each scene's root object carries the BCScene class of that name, which gets
/// the data handed to Action. The back key (Escape) goes to the current scene's BackPressed.
/// </summary>
public class BCSceneManager : Singleton<BCSceneManager>
{
    public enum ACTION
    {
        ACTION_REPLACE,
        ACTION_REFRESH,
    }

    public class SceneInfo
    {
        public string name;
        public GameObject scene;
    }

    // Only replace and refresh exist, so this holds the one open scene once the first has loaded.
    List<SceneInfo> scenes = new List<SceneInfo>();
    Dictionary<string, object> nextData;

    void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// ACTION_REFRESH without a name reloads the current scene.
    /// </summary>
    public void Action(ACTION _action, string _sceneName = null, Dictionary<string, object> _data = null)
    {
        nextData = _data;
        NoticePopup.Instance.SceneChangeEndPopup();
        SceneManager.LoadScene(_sceneName ?? CurrentScene().name);
    }

    void OnSceneLoaded(Scene _scene, LoadSceneMode _mode)
    {
        // Popups belong to the scene they were opened in.
        LayerManager.Instance.ClearAllLayer();
        scenes.Clear();
        scenes.Add(new SceneInfo { name = _scene.name, scene = GameObject.Find(_scene.name) });
        scenes[0].scene.GetComponent<BCScene>().StartWithData(nextData);
    }

    public SceneInfo CurrentScene()
    {
        return scenes[scenes.Count - 1];
    }

    public int SceneCount()
    {
        return scenes.Count;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && scenes.Count > 0)
        {
            CurrentScene().scene.GetComponent<BCScene>().BackPressed();
        }
    }
}
