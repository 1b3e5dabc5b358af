using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static DG.Tweening.ShortcutExtensions46;

/// <summary>
/// Keeps an additive loading scene alive, covers the screen with it, unloads every other scene,
/// then loads the sub scenes and main scene together.
/// </summary>
public class AsyncSceneLoader : Utility.SingletonMonoBehaviour<AsyncSceneLoader>
{
    private const float FadeInOutDuration = 0.75f;

    /// <summary>
    /// Ceiling for the progress the loader sets by itself; the bar reaches it once every scene has
    /// loaded.
    /// </summary>
    public float MaxAutoProgress { get; set; } = 1.00f;
    /// <summary>
    /// The fade-out waits until this is set to true from outside.
    /// </summary>
    public bool DisableLoadingScene { get; set; } = false;

    private Scene _loadingScene;
    private CanvasGroup _canvasGroup;
    private AnimatedProgressBar _progressBar;
    private AudioListener _loadingAudioListener;

    private string[] _subSceneNames;
    private string _mainSceneName;
    private Action _callBack;
    private int _loadCount;
    private int _savedCullingMask;

    private float _progress;
    public float Progress
    {
        get => _progress;
        set
        {
            _progress = value;
            if (_progressBar == null)
            {
                return;
            }
            _progressBar.Set(_progress);
        }
    }

    private Tweener _alphaTweener;

    /// <summary>
    /// The loading scene loads asynchronously; the Routine waits until it is valid before using its
    /// panel.
    /// </summary>
    public override void Init()
    {
        SceneManager.sceneLoaded += OnLoadingSceneLoaded;
        BundleManager.LoadScene("scene/loading:Loading", LoadSceneMode.Additive);
    }

    private void OnLoadingSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SceneManager.sceneLoaded -= OnLoadingSceneLoaded;

        _loadingScene = scene;
        _canvasGroup = GameObject.Find("LoadingPanel").GetComponent<CanvasGroup>();
        _canvasGroup.alpha = 0.00f;

        _progressBar = _canvasGroup.transform.Find("ProgressBar").Find("Fill").GetComponent<AnimatedProgressBar>();
        // A spare listener that is enabled while the other scenes are unloaded, so audio always
        // has one listener.
        _loadingAudioListener = gameObject.AddComponent<AudioListener>();
        _loadingAudioListener.enabled = false;
    }

    public void Do(string[] subSceneNames, string mainSceneName, Action callBack)
    {
        _progress = 0f;
        _subSceneNames = subSceneNames;
        _mainSceneName = mainSceneName;
        _callBack = callBack;
        _loadCount = 0;

        // Only one load should run at a time; the completion callback reads the fields set here,
        // not the arguments.
        StartCoroutine(Routine(subSceneNames, mainSceneName, callBack));
    }

    IEnumerator UnloadOldScenes()
    {
        List<Scene> oldScenes = new List<Scene>();

        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene scene = SceneManager.GetSceneAt(i);
            if (scene == _loadingScene)
            {
                continue;
            }
            oldScenes.Add(SceneManager.GetSceneAt(i));
        }
        
        // 등록 되어 있는 Audio Listener 를 전부 비활성화 함.
        var listeners = FindObjectsOfType<AudioListener>();
        for (var i = 0; i < listeners.Length; i++)
        {
            listeners[i].enabled = false;
        }
        _loadingAudioListener.enabled = true;

        // Unloads in reverse of the load order.
        oldScenes.Reverse();

        foreach (Scene scene in oldScenes)
        {
            // Loading-scene listener must be enabled before this point, as the unloads remove the
            // scenes' own listeners.
            yield return SceneManager.UnloadSceneAsync(scene);
        }
    }

    IEnumerator Routine(string[] subSceneNames, string mainSceneName, Action callBack)
    {
        if (!_loadingScene.IsValid())
        {
            // A single scene load (the title's, on maintenance) took the loading scene away; it
            // loads again as at the start.
            if (_loadingScene != default(Scene))
            {
                Init();
            }
            // 로딩 씬 로드 다 됐는지 확인 하고 진행시킴.
            yield return new Utility.WaitUntil(() => _loadingScene.IsValid() == true);
        }

        _canvasGroup.alpha = 1.00f;
        // Emptied once the loading scene exists, so the bar starts empty on every load.
        _progressBar.ForceSet(0f);

        // 전 씬 지워줌.
        yield return UnloadOldScenes();

        // The sceneLoaded handler has to be registered before activation is allowed below, or
        // completions would be missed.
        Progress += 0.10f;
        SceneManager.sceneLoaded += OnGameSceneLoadComplete;

        var loadMode = LoadSceneMode.Additive;
        
        List<AsyncOperation> loadOperations = new List<AsyncOperation>();
        AsyncOperation operation = null;
        foreach (string subSceneName in subSceneNames)
        {
            operation = BundleManager.LoadSceneAsync(subSceneName, loadMode);
            // Activation is held until the loop below sees the scene loaded.
            operation.allowSceneActivation = false;
            loadOperations.Add(operation);
        }
        operation = BundleManager.LoadSceneAsync(mainSceneName, loadMode);
        operation.allowSceneActivation = false;
        loadOperations.Add(operation);

        while (true)
        {
            bool allDone = true;
            for (int i = 0; i < loadOperations.Count; i++)
            {
                AsyncOperation loadOperation = loadOperations[i];
                // With activation held, Unity reports progress as stalled at 0.9, so that value
                // marks a finished load. Queued loads wait behind a held activation, so each
                // loaded scene activates at once and the next one can load.
                if (loadOperation.progress < 0.9f)
                {
                    allDone = false;
                }
                else
                {
                    loadOperation.allowSceneActivation = true;
                }
            }

            if (allDone)
            {
                Debug.Log("Scene allowSceneActivation");
                for (int i = 0; i < loadOperations.Count; i++)
                {
                    loadOperations[i].allowSceneActivation = true;
                }
                break;
            }

            yield return null;
        }
    }

    void OnGameSceneLoadComplete(Scene scene, LoadSceneMode sceneMode)
    {
        Debug.Log("Scene Load complete : " + scene.name);
        // The last scene to finish becomes the active scene.
        SceneManager.SetActiveScene(scene);
        _loadCount++;

        // With two sub scenes, after 0.1 from the unload step the bar goes 0.3, 0.5, 0.7, capped
        // at MaxAutoProgress.
        Progress = Mathf.Min(Progress + 0.20f, MaxAutoProgress);

        if (_loadCount < _subSceneNames.Length + 1) // [Sub Scene Count] + [Main Scene Count]
        {
            return;
        }

        Progress = MaxAutoProgress;

        _loadingAudioListener.enabled = false;
        SceneManager.sceneLoaded -= OnGameSceneLoadComplete;

        _callBack?.Invoke();

        // 활성화 씬 시야 확보 되면, 로딩씬 Fade off.
        // 그 전까지 카메라 렌더링 무시 처리함.
        if (Camera.main != null)
        {
            _savedCullingMask = Camera.main.cullingMask;
            // Hides the new camera's output until the fade-out begins, so the scene is not shown
            // half ready behind the panel.
            Camera.main.cullingMask = 0;
        }
        StartCoroutine(WaitForActiveScene());
    }

    public IEnumerator WaitForActiveScene()
    {
        // ActiveScene 시야 확보 되는지 확인.
        yield return new WaitUntil(() => DisableLoadingScene == true);
        
        _alphaTweener?.Kill();
        _alphaTweener = _canvasGroup.DOFade(0.0f, FadeInOutDuration).SetEase(Ease.InCubic);
        yield return _alphaTweener;
        
        // 카메라 렌더링 복구.
        if (Camera.main != null)
        {
            Camera.main.cullingMask = _savedCullingMask;
        }
    }
}
