/// <summary>
/// What the rewarded video gives.
/// </summary>
public static class AdController
{
    public readonly static int AdReward = 100;
}
