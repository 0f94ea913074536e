// Stand-ins for the ad and sign-in services, which are not rebuilt: AdManager and StartAppManager (ads) and
// ConnectGooglePlay (sign-in, leaderboards, achievements). Each prints what the real service would show.
using UnityEngine;

public class AdManager
{
    public void mostrar_interstitial() { Debug.Log("AdManager: an interstitial ad would show."); }
}

public class StartAppManager
{
    public void mostrarAD() { Debug.Log("StartAppManager: an interstitial ad would show."); }
}

public class ConnectGooglePlay
{
    public void ShowLeaderBoardsUI() { Debug.Log("ConnectGooglePlay: the leaderboards screen would show."); }
    public void ShowAchivmentsUI() { Debug.Log("ConnectGooglePlay: the achievements screen would show."); }
}
