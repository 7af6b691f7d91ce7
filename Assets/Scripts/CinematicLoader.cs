using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The Cinematique scene's player. It plays the cinematic that the CinematicParamsObject names:
/// its prefab attached to the named camera, its sound and its subtitles, one caption at a time.
/// The cinematic ends with its last caption, or earlier on a click on the skip control
/// (CinematicSkip's collider); then onAnimationFinished runs.
/// </summary>
public class CinematicLoader : MonoBehaviour
{
    /// <summary>
    /// Set when EpisodeInitState starts a cinematic on the way to the world map.
    /// </summary>
    public static bool FirstTime;

    /// <summary>
    /// The end of a cinematic played before the world map: records it as played and goes on to
    /// the world map.
    /// </summary>
    public class LoadWorldMap
    {
        public void OnAnimationFinished(int cinematic)
        {
            ProgressManager.CurrentProgress.OnCinematicPlayed(cinematic);
            LoadLevelHelper.LoadWorldMap();
        }
    }

    /// <summary>
    /// One line of the subtitle data: "from to text", the times in seconds.
    /// </summary>
    private class Caption
    {
        public float from;
        public float to;
        public string text;
    }

    /// <summary>
    /// Set in the scene: where the captions show.
    /// </summary>
    public GUIText Subtitle;

    private CinematicParamsObject mParams;
    private List<Caption> mCaptions = new List<Caption>();
    private Timer mTimer = new Timer();
    private bool mFinished;

    void Start()
    {
        mParams = GameObject.Find("CinematicParamObject").GetComponent<CinematicParamsObject>();

        GameObject cinematic = (GameObject)Instantiate(AssetLoader.Load<GameObject>(mParams.AssetToLoad));
        cinematic.transform.parent = GameObject.Find(mParams.AttachToName).transform;

        AudioManager.PlayBGM(mParams.SoundAsset);

        TextAsset subtitles = AssetLoader.Load<TextAsset>(mParams.SubtitleAsset);
        foreach (string line in subtitles.text.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (line.StartsWith("#"))
            {
                continue;
            }
            string[] parts = line.Split(new char[] { ' ' }, 3);
            Caption caption = new Caption();
            caption.from = float.Parse(parts[0], CultureInfo.InvariantCulture);
            caption.to = float.Parse(parts[1], CultureInfo.InvariantCulture);
            caption.text = parts[2];
            mCaptions.Add(caption);
        }

        mTimer.resetTime();
        mTimer.startTime();
    }

    void Update()
    {
        if (mFinished)
        {
            return;
        }

        mTimer.Update();

        if (Input.GetMouseButtonDown(0) && IsSkipClicked())
        {
            Finish();
            return;
        }

        string text = String.Empty;
        float end = 0.0f;
        foreach (Caption caption in mCaptions)
        {
            if (mTimer.getTime() >= caption.from && mTimer.getTime() < caption.to)
            {
                text = caption.text;
            }
            end = Mathf.Max(end, caption.to);
        }
        Subtitle.text = text;

        if (mTimer.getTime() >= end)
        {
            Finish();
        }
    }

    private static bool IsSkipClicked()
    {
        foreach (Camera camera in Camera.allCameras)
        {
            RaycastHit hit;
            if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit))
            {
                return hit.collider.GetComponent<CinematicSkip>() != null;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs once: the params are dropped, so that later loading screens no longer count a
    /// cinematic as pending.
    /// </summary>
    private void Finish()
    {
        mFinished = true;
        Subtitle.text = String.Empty;
        AudioManager.StopBGM();
        Destroy(mParams.gameObject);
        mParams.onAnimationFinished.OnAnimationFinished(mParams.cinematicIndex);
    }
}
