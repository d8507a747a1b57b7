// Stand-in for the ad and billing SDK: switched off (SDKOpen is false), it shows no ads and charges
// nothing, so a purchase through it stays unpaid.
public class QuataNexSDK
{
    static readonly QuataNexSDK instance = new QuataNexSDK();
    public static bool SDKOpen { get { return false; } }
    public static QuataNexSDK Instance { get { return instance; } }
    public void ShowBannerAD() { }
    public void CloseBannerAD() { }
    public bool HaveMoreGame() { return false; }
    public void GameExit() { }
    public void LinkToMoreGame() { }
    public void DoCharge(int productId) { }
}
