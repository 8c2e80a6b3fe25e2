using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program as the scene does, on its own save folder, and quits it after.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Start();
    }

    public void Dispose()
    {
        Application.Quit();
        ADManager2.videoWatched = true;
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static void Start()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
    }

    protected static CommonInfo Info { get { return DataManager.GetData.commonInfo; } }

    protected static void SkipTutorial()
    {
        DataManager.GetData.tutorialStep.value = TutorialManager2.STEP.End;
    }

    protected static T Open<T>(PrefabName name) where T : UIMaster
    {
        NJUtil.SendGameEvent(GameEventType.View_UI, null, name);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static bool IsOpen(PrefabName name)
    {
        return UnityEngine.Object.FindObjectOfType<UIController>().transform.children.Exists(popup => popup.name == name.ToString());
    }

    protected static void PressEscape()
    {
        Input.PressKey(KeyCode.Escape);
        // A zero-second run still plays one frame, in which Update sees the key, and the key is
        // cleared after it.
        Time.Run(0f);
    }

    protected static string LastSound()
    {
        AudioClip clip = AudioManager.Instance.effect.lastPlayed;
        return clip == null ? null : clip.name;
    }
}
