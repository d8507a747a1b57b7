// Stand-in for the SDK's network check: this machine has no network.
public static class Internal
{
    public static bool isConnectInternal() { return false; }
}
