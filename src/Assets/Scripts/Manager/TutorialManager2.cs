using System;

// The tutorial as a step counter, saved with the user's data.
public class TutorialManager2 : MonoSingleton<TutorialManager2>
{
    public enum STEP { ResultCoin, ViewIcon, Mission, End }

    [Serializable]
    public class Step
    {
        public STEP value;
    }

    public string focus;        // where the tutorial's hand points
    public string happyPoint;   // what the tutorial's panel shows

    public Step nowStep { get { return DataManager.GetData.tutorialStep; } }

    // the tutorial is under way
    public static bool Use()
    {
        return Instance.nowStep.value != STEP.End;
    }

    public static void UseCheckRelease()
    {
        Instance.Release(STEP.ViewIcon);
    }

    public void SetHappyPoint(string text)
    {
        happyPoint = text;
    }

    public void FOCUS_Result()
    {
        focus = "Result";
    }

    public void RELEASE_Result()
    {
        Release(STEP.ResultCoin);
    }

    public void FOCUS_LOBBY()
    {
        focus = "Lobby";
        Release(STEP.Mission);
    }

    private void Release(STEP step)
    {
        if (nowStep.value == step)
            nowStep.value++;
    }
}
