// Stand-in for the game's ad service: no ad can be served here, so none is ever ready.
// Only a test's own line sets adReady.
public static class UnityAD
{
    public static bool adReady;
}
