// The lobby's pending ad offer.
public class ADBuff : MonoSingleton<ADBuff>
{
    public void Buff_Exit()
    {
        DataManager.GetData.commonInfo.ResetAdReward();
    }
}
