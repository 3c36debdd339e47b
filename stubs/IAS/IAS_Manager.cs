// Stand-in for the in-house ad banner service's IAS_Manager: a plain stand-in that shows no ad;
// it only logs each banner refresh that the game asks for.
using UnityEngine;

public static class IAS_Manager
{
    public static void RefreshBanners(int source, int slot, bool force, object callback)
    {
        Debug.Log("IAS_Manager.RefreshBanners(" + source + ", " + slot + ", " + force + "): no ad is shown");
    }
}
