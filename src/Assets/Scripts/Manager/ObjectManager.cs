public class ObjectManager : EventSingleton<ObjectManager>
{
    // the stage's objects come back after a screenshot; the stage is not in this code
    public void EndScreen()
    {
    }
}
